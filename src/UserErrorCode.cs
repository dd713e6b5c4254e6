/// <summary>
/// Negative user error codes from -301 to -313, with -303 not used. Every value is explicit, so
/// each new member needs its own number.
/// </summary>
public enum UserErrorCode
{
    PLAYER_NAME_EXIST = -301,
    MAX_ROLE_LIMIT = -302,
    INVITE_ID_IS_USED = -304,
    PHONE_NUMBER_NOT_EXIST = -305,
    PHONE_NUMBER_NOT_BIND = -306,
    PHONE_NUMBER_HAS_BIND = -307,
    PHONE_SEDN_MORE_CODE = -308,
    IP_SEDN_MORE_CODE = -309,
    PHONE_NOT_OBTAIN_CODE = -310,
    MOBILE_CODE_NOT_RIGHT = -311,
    PASSWORD_IS_NULL = -312,
    NAME_IS_ILLEGAL = -313,
}
