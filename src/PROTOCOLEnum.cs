/// <summary>
/// Payment and VIP service ids. (File name: "PROTOCOL.cs" would clash with Protocol.cs where case does not count.)
/// </summary>
public enum PROTOCOL
{
    PAYMENT_IAP_ONESTORE = 72,
    PAYMENT_RECEIVE_CARD = 73,
    PAYMENT_CHANGE = 74,
    PAYMENT_RECEIVE_HISTORY = 75,
    PAYMENT_CARD_ONESTORE = 78,
    UPDATE_VIP = 128,
}
