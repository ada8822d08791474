/*
 * Pairs an argument's name with its value as object. Because it is a struct, it is copied on
 * assignment, and a default instance has a null Name and Value.
 */
namespace Zalvitec.ixleVan.Client.FileLevelRestoreModule.Test
{
    public struct PassedParameter
    {
        private string _name;
        public string Name
        {
            get { return _name; }
        }

        private object _value;
        public object Value
        {
            get { return _value; }
        }

        public PassedParameter(string name, object value)
        {
            _name = name;
            _value = value;
        }
    }
}
