namespace AutoMailer
{
    /// <summary>
    /// Whether the first row of a mailing list holds column titles (the RowTitleOpt values).
    /// </summary>
    public enum RecipientHeaderRows
    {
        RecipientHeaderRowsNo = 0,
        RecipientHeaderRowsYes = 1
    }
}
