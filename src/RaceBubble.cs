using UnityEngine;
using Common;
using Core;
using ResourceLoader;


/// <summary>
/// 赛鱼-显示的鱼
/// </summary>
public class RaceBubble : MonoBehaviour
{
	/// <summary>
	/// sprite renderer
	/// </summary>
	public SpriteRenderer spriteRenderer;

	/// <summary>
	/// bubble gameObj
	/// </summary>
	public GameObject bubble;

	/// <summary>
	/// broke gameObj
	/// </summary>
	public GameObject broke;

	/// <summary>
	/// 设置显示的鱼
	/// </summary>
	/// <param name="id">creature表id</param>
	public void SetFish(int id)
	{
	    // Starts the async sprite load, then shows the whole bubble and hides the broken effect.
	    LoadImageTextrue(id);
	    bubble.SetActive(true);
	    broke.SetActive(false);
	}

    /// <summary>
    /// 破裂
    /// </summary>
    public void Broke()
    {
        broke.transform.position = bubble.transform.position;
        // Deactivating before activating restarts the effect, even if it is already playing.
        broke.SetActive(false);
        broke.SetActive(true);
    }

    /// <summary>
    /// 加载图片
    /// </summary>
    void LoadImageTextrue(int id)
    {
        ResourceManagerNew rm = TSingleton<ResourceManagerNew>.GetInstance();
        // The sprite arrives later; a newer SetFish may be overwritten by an older load that
        // finishes last.
        rm.LoadAssetAsync<Sprite>(CreatureParse.GetCard(id).GetAssetName(AssetSuffixEnum.png), CreatureParse.GetCreatureSpriteAB(id), (sprite) =>
        {
            spriteRenderer.sprite = sprite;
        });
    }
}
