/*
 * Turns remote-control key events, which arrive as decimal strings, into EventDispatcher messages.
 * onKeyDown sends TvInputKeyDown for a new key and treats a repeat of the same key as held. While
 * a navigation key is held, Update then sends TvInputKeyLongPress every frame, and onKeyUp ends
 * the held state. These handlers share _lastKeyCode, _IsDowning and a cooldown. Three key codes
 * toggle pause, which also stops game time.
 */
using UnityEngine;
using Core;

public class TvInputManager : TSingletonM<TvInputManager>
{
    private Reporter _Rpt;

    /// <summary>
    /// 正在Key Down 
    /// </summary>
    private bool _IsDowning;
    /// <summary>
    /// 记录上次Key Code
    /// </summary>
    private int _lastKeyCode;
    /// <summary>
    /// 记录On Key Down Code
    /// </summary>
    private int _newKeyCode;
    /// <summary>
    /// 按键冷却时间
    /// </summary>
    private float _fColliderDelay;
    /// <summary>
    /// Write-only cooldown in seconds: while it is above zero, onKeyDown drops presses and Update
    /// sends no long presses. For example, 0.5 at 60 frames per second blocks about 30 frames.
    /// </summary>
    public float FColliderDelay
    {
        set
        {
            this._fColliderDelay = value;
        }
    }

    /// <summary>
    /// 游戏暂停标志
    /// </summary>
    public bool _IsPause;

    /// <summary>
    /// DontDestroyOnLoad keeps this component, and with it the pause and key state, alive across
    /// scene loads.
    /// </summary>
    private void Awake()
    {
        DontDestroyOnLoad(this);
    }

    // Use this for initialization
    void Start()
    {
    }

    void OnDestroy()
    {
        ServerQrCodeImage = null;
    }

	/// <summary>
	/// 初始化
	/// </summary>
	public void Init()
    {
        Debug.LogWarning("****** TvInputManager Init");
        this._IsDowning = false;
        this._lastKeyCode = 0;
        this._newKeyCode = 0;
        ServerQrCodeImage = null;
    }

    /// <summary>
    /// 暂停/恢复
    /// </summary>
    void _SetGamePauseOrResume()
    {
        // Each accepted pause-key press flips the state, and listeners receive the new value
        // before the time scale changes.
        this._IsPause = !this._IsPause;
        EventDispatcher.TriggerEvent(Main.OnApplicationPauseMsg, _IsPause);
        if (this._IsPause)
        {
            // With timeScale 0, Time.deltaTime is 0, so the cooldown in Update does not count down
            // until the game resumes.
            Time.timeScale = 0.0f;
        }
        else
        {
            Time.timeScale = 1.0f;
        }
    }

    /// <summary>
    /// Android 端按键：key down
    /// 处理：TV上键、右键、下键、左键，确认键
    /// </summary>
    /// <param name="keyCode"></param>
    void onKeyDown(string keyCode)
    {
        if (this._fColliderDelay > 0)
        {
            return;
        }

        // int.Parse throws on text that is not a whole number, so callers must pass digits only.
        _newKeyCode = int.Parse(keyCode);
        // The same code again with no key-up in between means the key is held. It is flagged for
        // Update's repeating long press, and no key-down is sent.
        if (this._lastKeyCode == this._newKeyCode)
        {
            this._IsDowning = true;
            EventDispatcher.TriggerEvent<int>("TvInputKeyLongPress", this._newKeyCode);
            return;
        }

        this._IsDowning = false;
        this._lastKeyCode = this._newKeyCode;
        
        // These three codes toggle pause and send no key event.
        if ( _newKeyCode == 3
            || _newKeyCode == 26
            || _newKeyCode == 177)
        {
            _SetGamePauseOrResume();
            return;
        }

        // A fresh press sends TvInputKeyDown and then one TvInputKeyLongPress at once, so
        // long-press listeners react from the first press.
        EventDispatcher.TriggerEvent<int>("TvInputKeyDown", this._newKeyCode);
        //模拟长按
        EventDispatcher.TriggerEvent<int>("TvInputKeyLongPress", this._newKeyCode);
    }

    /// <summary>
    /// Android 端按键：key long press
    /// 处理：TV上键、右键、下键、左键
    /// </summary>
    /// <param name="keyCode"></param>
    void onKeyLongPress(string keyCode)
    {
        Debug.LogWarning("****** onKeyLongPress " + keyCode);
    }

    /// <summary>
    /// Android 端按键：key up
    /// 处理：TV上键、右键、下键、左键，MENU键、BACK键、HOME键
    /// </summary>
    /// <param name="keyCode"></param>
    void onKeyUp(string keyCode)
    {
        // While paused the key-up is dropped, but the last key code is cleared so that pressing the
        // same key again resumes.
        if (this._IsPause)
        {
            this._lastKeyCode = 0;
            return;
        }

        // Clearing both fields stops Update's repeating, and the next press of the same key counts
        // as new.
        this._IsDowning = false;
        this._lastKeyCode = 0;

        EventDispatcher.TriggerEvent<int>("TvInputKeyUp", int.Parse(keyCode));
    }

    // Update is called once per frame
    void Update()
    {
        if (this._fColliderDelay > 0)
        {
            this._fColliderDelay -= Time.deltaTime;
        }
        // This is checked again after the decrement, so input is handled in the very frame the
        // cooldown runs out. For example, 0.01 left with deltaTime 0.016 gives -0.006 and goes on.
        if (this._fColliderDelay > 0)
        {
            return;
        }

        if (_IsDowning)
        {
            // Only codes 19–23 and 66 repeat; __testTv maps the arrows to 19–22, O to 23 and Space
            // to 66. Any other held code is flagged but sends nothing.
            if ((_lastKeyCode >= 19 && _lastKeyCode <= 23)
                || (_lastKeyCode == 66))
            {
                EventDispatcher.TriggerEvent<int>("TvInputKeyLongPress", _lastKeyCode);
            }
        }
    }

    /// <summary>
    /// 模拟TV移动鼠标、按键
    /// </summary>
    private void __testTv()
    {
        // H stands in for the pause keys and is checked before the pause guard, so it can also
        // resume.
        if (Input.GetKeyDown(KeyCode.H))
        {
            this._SetGamePauseOrResume();
            return;
        }

        if (this._IsPause)
        { return; }

        if (this._fColliderDelay > 0)
        { return; }

        ////Down
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            EventDispatcher.TriggerEvent("TvInputKeyDown", 19);
            return;
        }
        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            EventDispatcher.TriggerEvent("TvInputKeyDown", 20);
            return;
        }
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            EventDispatcher.TriggerEvent("TvInputKeyDown", 21);
            return;
        }
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            EventDispatcher.TriggerEvent("TvInputKeyDown", 22);
            return;
        }
        if (Input.GetKeyDown(KeyCode.Space))
        {
            EventDispatcher.TriggerEvent("TvInputKeyDown", 66);
            return;
        }
        if (Input.GetKeyDown(KeyCode.B))
        {
            EventDispatcher.TriggerEvent("TvInputKeyDown", 4);
            return;
        }
        if (Input.GetKeyDown(KeyCode.M))
        {
            EventDispatcher.TriggerEvent("TvInputKeyDown", 82);
            return;
        }
        if (Input.GetKeyDown(KeyCode.O))
        {
            EventDispatcher.TriggerEvent("TvInputKeyDown", 23);
            return;
        }

        ////Long
        if (Input.GetKey(KeyCode.UpArrow))
        {
            // Key-down and key-up checks return at the first match, but these held-key checks do
            // not. Several held keys can each send a long press in the same frame.
            EventDispatcher.TriggerEvent("TvInputKeyLongPress", 19);
        }
        if (Input.GetKey(KeyCode.DownArrow))
        {
            EventDispatcher.TriggerEvent("TvInputKeyLongPress", 20);
        }
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            EventDispatcher.TriggerEvent("TvInputKeyLongPress", 21);
        }
        if (Input.GetKey(KeyCode.RightArrow))
        {
            EventDispatcher.TriggerEvent("TvInputKeyLongPress", 22);
        }
        if (Input.GetKey(KeyCode.Space))
        {
            EventDispatcher.TriggerEvent("TvInputKeyLongPress", 66);
        }
        if (Input.GetKey(KeyCode.O))
        {
            EventDispatcher.TriggerEvent("TvInputKeyLongPress", 23);
        }

        ////UP
        if (Input.GetKeyUp(KeyCode.UpArrow))
        {
            EventDispatcher.TriggerEvent("TvInputKeyUp", 19);
            return;
        }
        if (Input.GetKeyUp(KeyCode.DownArrow))
        {
            EventDispatcher.TriggerEvent("TvInputKeyUp", 20);
            return;
        }
        if (Input.GetKeyUp(KeyCode.LeftArrow))
        {
            EventDispatcher.TriggerEvent("TvInputKeyUp", 21);
            return;
        }
        if (Input.GetKeyUp(KeyCode.RightArrow))
        {
            EventDispatcher.TriggerEvent("TvInputKeyUp", 22);
            return;
        }
        if (Input.GetKeyUp(KeyCode.Space))
        {
            EventDispatcher.TriggerEvent("TvInputKeyUp", 66);
            return;
        }
        if (Input.GetKeyUp(KeyCode.B))
        {
            EventDispatcher.TriggerEvent("TvInputKeyUp", 4);
            return;
        }
        if (Input.GetKeyUp(KeyCode.M))
        {
            EventDispatcher.TriggerEvent("TvInputKeyUp", 82);
            return;
        }
        if (Input.GetKeyUp(KeyCode.O))
        {
            EventDispatcher.TriggerEvent("TvInputKeyUp", 23);
            return;
        }
    }
    
    /// <summary>
    /// Input handling does not use these; Init and OnDestroy only clear the sprite reference.
    /// </summary>
    public bool _IsShowQrCode = false;
    public Sprite ServerQrCodeImage = null;
}
