/*
 * Dependency attribute keyed by a SHA-1 checksum string, which serves as both its alias and its
 * Sha1Sum, plus a permission string that defaults to "755". ToString prints the type name with the
 * alias, checksum and path.
 */
namespace Zalvitec.Common.Attributes {
    using System;

    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = true)]
    public class CustomEmbeddedDependencyAttribute : DependencyAttribute {
        private string sha1;
        /// <summary>
        /// Stored exactly as given; the setter rejects only null or empty strings and does not
        /// check the format.
        /// </summary>
        private string _chmodPermissions = "755";

        public CustomEmbeddedDependencyAttribute(string sha1sum)
            : base(sha1sum) {
            // Goes through the setter, so a null or empty checksum throws ArgumentException here
            // even though the base constructor accepted it.
            Sha1Sum = sha1sum;
        }

        public string Sha1Sum {
            get { return sha1; }
            set {
                if (string.IsNullOrEmpty(value)) {
                    throw new ArgumentException("Cannot be null or empty", "value");
                }

                sha1 = value;
            }
        }

        public string ChmodPermissions {
            get { return _chmodPermissions; }
            set {
                if (string.IsNullOrEmpty(value)) {
                    throw new ArgumentException("Cannot be null or empty", "value");
                }

                _chmodPermissions = value;
            }
        }

        public override string ToString() {
            return string.Format("{0}(Alias = {1}, Sha1Sum = {2}, Path = {3})", GetType().Name, Alias, Sha1Sum, Path);
        }
    }
}
