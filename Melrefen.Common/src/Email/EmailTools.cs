/*
 * Checks and filters e-mail address strings with MailAddress. ValidateAddress is the single test
 * the other methods build on: a null or empty string passes, and otherwise the trimmed text must
 * parse and equal the parsed Address. The list and string overloads split on a separator,
 * semicolon by default, and apply that test to each entry. They either report whether every entry
 * passes or return only the passing entries, trimmed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;

namespace Melrefen.Common.Email
{
    public class EmailTools
    {
        public static bool ValidateAddress(string address)
        {
            bool isValid = true;

            if (!String.IsNullOrEmpty(address))
            {
                try
                {
                    MailAddress ma = new MailAddress(address.Trim());
                    // An address with a display name and angle brackets parses, but Address holds
                    // only the part inside the brackets, so such an input fails here.
                    if (!ma.Address.Equals(address.Trim()))
                        isValid = false;
                }
                catch (Exception)
                {
                    // Any parse error counts as invalid. A whitespace-only string ends up here
                    // after trimming to empty.
                    isValid = false;
                }
            }

            return isValid;
        }

        public static bool ValidateAddresses(List<string> addresses)
        {
            bool isValid = true;
            // The loop stops at the first invalid entry, and an empty list counts as valid.
            foreach (string addr in addresses)
            {
                if (!ValidateAddress(addr))
                {
                    isValid = false;
                    break;
                }
            }
            
            return isValid;
        }

        public static bool ValidateAddresses(string addresses, string separator)
        {
            List<string> sep = new List<string>();
            sep.Add(separator);
            // Empty pieces between separators are dropped, so a trailing or doubled separator does
            // not fail validation. A piece of spaces only is kept, and it fails.
            string[] addressList = addresses.Split(sep.ToArray(), StringSplitOptions.RemoveEmptyEntries);
            return ValidateAddresses(addressList.ToList<string>());

        }

        public static bool ValidateAddresses(string addresses)
        {
            return ValidateAddresses(addresses, ";");
        }

        public static List<string> RemoveInvalidAddresses(List<string> addresses)
        {
            List<string> newAddresses = new List<string>();
            foreach (string addr in addresses)
            {
                // Null-or-empty entries pass ValidateAddress, so an empty string is kept.
                if (ValidateAddress(addr))
                {
                    newAddresses.Add(addr.Trim());
                }
            }

            return newAddresses;
        }

        public static string RemoveInvalidAddresses(string addresses, string separator)
        {
            string returnAddresses = String.Empty;
            List<string> sep = new List<string>();
            sep.Add(separator);
            string[] addressList = addresses.Split(sep.ToArray(), StringSplitOptions.RemoveEmptyEntries);
            List<string> newAddresses = RemoveInvalidAddresses(addressList.ToList<string>());
            foreach (var newAddr in newAddresses)
            {
                // Entries are checked again before joining, and the separator goes only between
                // kept entries. For example, three pieces with an invalid middle one give the
                // first and last joined by a single separator.
                if (ValidateAddress(newAddr))
                {

                    if (!String.IsNullOrEmpty(returnAddresses))
                    {
                        returnAddresses = returnAddresses + separator;
                    }
                    returnAddresses = returnAddresses + newAddr;
                }
            }

            return returnAddresses;
        }

        public static string RemoveInvalidAddresses(string addresses)
        {
            return RemoveInvalidAddresses(addresses, ";");
        }
    }
}
