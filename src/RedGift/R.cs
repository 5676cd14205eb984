namespace RedGift
{
    /// <summary>
    /// The module's texts by name, sent as RedGiftEvents.Notice.
    /// </summary>
    public static class R
    {
        public static class strings
        {
            /// <summary>
            /// Also the message of the server's refusal of a cash-out larger than the balance.
            /// </summary>
            public const string balance_not_enough = "余额不足";
            public const string account_not_sign_in = "账号未登录";
            public const string exchange_account_error = "请输入支付宝账号";
            public const string exchange_real_name_error = "请输入真实姓名";
            public const string exchange_phone_error = "请输入正确的手机号";
        }
    }
}
