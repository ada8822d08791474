/*
 * Keeps a serializable list of email address strings where each value appears at most once. Add
 * and the indexer setter skip a value that is already present, and Remove acts only on a value
 * that is there. The regex validator attributes carry a pattern and a message for the validation
 * library, but the methods' own code checks only for duplicates.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace Zalvitec.ixleVan.Reports.Implementations
{
    [Serializable]
    public class EmailList : List<string>
    {
        [RegexValidator(@"\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*", 
            MessageTemplate="Please enter an appropriate email address username@company.com.")]        
        public new void Add(string emailAddress)
        {
            if (!Contains(emailAddress))
            {
                base.Add(emailAddress);
            }
        }

        [RegexValidator(@"\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*",
            MessageTemplate = "Please enter an appropriate SMTP server.")]
        public new void Remove(string emailAddress)
        {
            if (Contains(emailAddress))
            {
                base.Remove(emailAddress);
            }
        }

        public new string this[int index]
        {
            get
            {
                return base[index];
            }
            [RegexValidator(@"\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*",
            MessageTemplate = "Please enter an appropriate email address username@company.com.")]
            set
            {
                // A null, empty or already listed value leaves the slot unchanged and raises no
                // error.
                if (!String.IsNullOrEmpty(value) && !this.Contains(value))
                {
                    base[index] = value;
                }
            }
        }
    }
}
