/// <summary>
/// Google purchase states: purchased is 0, canceled is 1 and refunded is 2.
/// </summary>
public enum GooglePurchaseState {
    
    PURCHASED,
    CANCELED,
    REFUNDED
}
