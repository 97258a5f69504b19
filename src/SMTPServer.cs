namespace AutoMailer
{
    /// <summary>
    /// One SMTP server account. A struct, because callers fill one variable and Add it to a list
    /// on every pass, so each entry must be a copy.
    /// </summary>
    public struct SMTPServer
    {
        public string SmtpServer;
        public string SmtpUserName;
        public string SmtpPassword;
        public int SmtpPort;
        public bool ChosenFlag;
    }
}
