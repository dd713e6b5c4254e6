/// <summary>
/// Serializable attachment points with explicit values and no members at 8 or 9; stored data keeps
/// the numbers, so they must not be renumbered.
/// </summary>
[System.Serializable]
public enum DummyPoint
{
    DM_NONE = 0,
    DM_HEAD = 1,
    DM_BREAST = 2,
    Trail_L_Hand = 3,
    Trail_R_Hand = 4,
    Trail_L_Foot = 5,
    Trail_R_Foot = 6,
    DM_ROOT = 7,
    DM_WEAPON_CLSP_A = 10,
    DM_WEAPON_CLSP_B = 11,
    DM_WEAPON_CLSP_C = 12,
    DM_WEAPON_CLSP_D = 13,
    DM_BIP = 14,
    ride = 15,
}
