/*
 * Abstract base for class-level attributes that declare dependencies. Each one is identified by an
 * alias and may carry a path, a primary flag, a BitTypes value and an identity-masking flag.
 * Several instances may be applied to one class, and subclasses inherit them. Equality compares
 * aliases only.
 */
namespace Zalvitec.Common.Attributes {
    using System;
    using Zalvitec.Common.Types;

    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = true)]
    public abstract class DependencyAttribute : Attribute, IEquatable<DependencyAttribute> {
        private string path;
        private string alias;
        private BitTypes bitTypes;

        /// <summary>
        /// Assigns the field directly, so, unlike the Alias setter, it accepts a null or empty
        /// alias.
        /// </summary>
        protected DependencyAttribute(string alias) {
            this.alias = alias;
        }

        public virtual string Alias {
            get { return alias; }
            set {
                if (string.IsNullOrEmpty(value)) {
                    throw new ArgumentException("Cannot be null or empty", "Alias");
                }

                alias = value;
            }
        }

        public string Path {
            get { return path; }
            set {
                if (string.IsNullOrEmpty(value)) {
                    throw new ArgumentException("Cannot be null or empty", "Path");
                }

                path = value;
            }
        }

        public bool IsPrimary {
            get;
            set;
        }

        public BitTypes BitType {
            get { return bitTypes; }
            set { bitTypes = value; }
        }

        public bool MaskIdentity { get; set; }

        #region IEquatable<DependencyAttribute> Members

        public bool Equals(DependencyAttribute other) {
            // Ordinal, case-sensitive comparison of aliases; it calls Equals on this instance's
            // Alias, so a null alias here throws NullReferenceException.
            return other != null && Alias.Equals(other.Alias);
        }

        #endregion
    }
}
