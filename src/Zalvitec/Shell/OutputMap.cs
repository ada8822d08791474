using System.Collections;
using System.Collections.Generic;
using Zalvitec.Shell.Commands.Unix;

namespace Zalvitec.Shell
{
    /// <summary>
    /// A structure for capturing output of ShellCommand objects. This is basically a dictionary
    /// object of ShellCommand to object, where the object is a ShellCommand's output. The ouput defaults
    /// to a string, but this can be changed at the discretion of the ShellCommand.
    /// </summary>
    public sealed class OutputMap: IEnumerable<KeyValuePair<ShellCommand, object>>
    {
        private readonly Dictionary<ShellCommand, object> map;

        /// <summary>
        /// Initializes a new OutputMap.
        /// </summary>
        public OutputMap()
        {
            map = new Dictionary<ShellCommand, object>();
        }

        /// <summary>
        /// Gets and sets the value associated with the specified key.
        /// Get returns null if the dictionary contains no entry associated with the specified key.
        /// Note that there is no separate Add method in this class.
        /// </summary>
        /// <param name="command">Command whose value to get or set.</param>
        /// <returns>The value associated with the specified key. If the specified key is not found, a get
        /// operation returns null</returns>
        public object this[ShellCommand command]
        {
            get
            {
                object o = null;
                // A missing key and a stored null both read back as null.
                if (!map.TryGetValue(command, out o))
                {
                    return null;
                }
                return o;
            }
            set
            {
                // Assigning an OutputMap merges its entries into this map instead of storing it;
                // the command key is then ignored.
                if (value is OutputMap)
                {
                    foreach (KeyValuePair<ShellCommand, object> kvp in (OutputMap) value)
                    {
                        // Goes through the indexer, so nested OutputMap values are flattened
                        // recursively too.
                        this[kvp.Key] = kvp.Value;
                    }
                }
                else
                {
                    // Replaces any existing output for the same command.
                    map[command] = value;
                }
            }
        }

        #region IEnumerable<KeyValuePair<ShellCommand,object>> Members

        /// <summary>
        /// Returns an enumerator that iterates through the elements in the data structure.
        /// </summary>
        /// <returns>An enumerator that can be used to iterate through the OutputMap</returns>
        public IEnumerator<KeyValuePair<ShellCommand, object>> GetEnumerator()
        {
            // Yields the underlying dictionary pairs directly, in no guaranteed order.
            return map.GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator that iterates through the elements in the data structure.
        /// </summary>
        /// <returns>An enumerator that can be used to iterate through the OutputMap</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return map.GetEnumerator();
        }

        #endregion
    }
}
