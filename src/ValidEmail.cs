using System.Text.RegularExpressions;

namespace AutoMailer
{
    /// <summary>
    /// Syntax check for a single e-mail address.
    /// </summary>
    public static class ValidEmail
    {
        // local part of dot-separated atoms, "@", dot-separated host labels, a top-level domain of letters
        private static readonly Regex AddressPattern = new Regex(
            @"^[A-Za-z0-9!#$%&'*+/=?^_`{|}~-]+(\.[A-Za-z0-9!#$%&'*+/=?^_`{|}~-]+)*@([A-Za-z0-9]([A-Za-z0-9-]*[A-Za-z0-9])?\.)+[A-Za-z]{2,}\z");

        /// <summary>
        /// True for a well-formed address such as "joe@mail.example.com"; false for null, empty
        /// text, surrounding spaces, a missing domain or more than one address.
        /// </summary>
        public static bool IsValidEmailAddress(string address)
        {
            if (address == null)
                return false;
            return AddressPattern.IsMatch(address);
        }
    }
}
