/// <summary>
/// Payment and VIP service ids. (File name: "PROTOCOL.cs" would clash with Protocol.cs where case does not count.)
/// </summary>
public enum PROTOCOL
{
    PAYMENT_IAP_ONESTORE = BemConstants.THANH_TOAN_STATUS,
    PAYMENT_RECEIVE_CARD = BemConstants.THANH_TOAN_CARD,
    PAYMENT_CHANGE = BemConstants.THANH_TOAN_IAP,
    PAYMENT_RECEIVE_HISTORY = BemConstants.THANH_TOAN_HISTORY,
    PAYMENT_CARD_ONESTORE = BemConstants.MONTHLY_CARD_STATUS,
    UPDATE_VIP = BemConstants.VIP_INFO,
}
