using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Zalvitec.Windows.Forms.Utility.Validation
{
    /// <summary>Checks an input text: returns the error message, or an empty string when the text is valid.</summary>
    public delegate string ValidationMethod(string input);

    /// <summary>A control whose text is validated, and the error provider that shows its error.</summary>
    public class ValidationControlMap
    {
        public ValidationControlMap(Control control, ErrorProvider errorProvider)
        {
            Control = control;
            ErrorProvider = errorProvider;
        }

        public Control Control { get; private set; }

        public ErrorProvider ErrorProvider { get; private set; }

        /// <summary>Shows <paramref name="message"/> next to the control (an empty message clears it).</summary>
        public void SetError(string message)
        {
            ErrorProvider.SetError(Control, message ?? string.Empty);
        }
    }

    /// <summary>Validates the text of a mapped control with a regular expression or a method.</summary>
    public class ValidationControlPresenter
    {
        private readonly ValidationControlMap _map;
        private readonly ValidationMethod _method;

        public ValidationControlPresenter(ValidationControlMap map, Regex regex, string errorMessage)
        {
            _map = map;
            _method = input => regex.IsMatch(input ?? string.Empty) ? string.Empty : errorMessage;
        }

        public ValidationControlPresenter(ValidationControlMap map, ValidationMethod method)
        {
            _map = map;
            _method = method;
        }

        /// <summary>Checks the control's text and shows or clears its error; true when it is valid.</summary>
        public bool Validate()
        {
            string error = _method(_map.Control.Text);
            _map.SetError(error);
            return string.IsNullOrEmpty(error);
        }
    }

    /// <summary>The validations of a view.</summary>
    public class ValidationPresenterCollection : List<ValidationControlPresenter>
    {
        /// <summary>Validates every control (so that all errors show); true when all are valid.</summary>
        public bool Validate()
        {
            bool valid = true;
            foreach (ValidationControlPresenter presenter in this)
                valid &= presenter.Validate();
            return valid;
        }
    }
}
