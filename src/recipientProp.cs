namespace AutoMailer
{
    /// <summary>
    /// The sender identity kept for one mailing list (recipientname is the list file name, e.g.
    /// "clients.csv"). A struct, because callers fill one variable and Add it on every pass.
    /// </summary>
    public struct recipientProp
    {
        public string recipientname;
        public string sendername;
        public string senderemail;
        public string sendercompany;
    }
}
