namespace RedGift
{
    /// <summary>
    /// How a cash-out is paid (RedGiftProperties.hbType).
    /// </summary>
    public enum HbType
    {
        /// <summary>
        /// The amount alone is sent (ExchangeGemOnlyAmountReq); any other type asks for the payee's
        /// Alipay account, name and phone first (ExchangeInputView).
        /// </summary>
        amount = 2,
    }
}
