/*
 * Collects argument strings in the order added and joins them into one space-separated string. No
 * quoting is applied, so an argument that itself contains spaces cannot be told apart in the
 * joined text.
 */
using System.Collections.Generic;

namespace Velneto.RetailPlatform.RpCommonCode
{
    public class Arguments
    {
        private List<string> _arguments = new List<string>();

        public void Add(string argument)
        {
            _arguments.Add(argument);
        }

        public string this[int index]
        {
            get
            {
                return _arguments[index];
            }
        }

        public int Count
        {
            get
            {
                return _arguments.Count;
            }
        }

        public void Clear()
        {
            _arguments.Clear();
        }

        public override string ToString()
        {
            System.Text.StringBuilder buffer = new System.Text.StringBuilder();
            foreach( string executableArg in _arguments )
            {
                // A separator is written only once the buffer has text, so leading empty arguments
                // add nothing, while later ones still add a space: a, empty, b gives "a  b".
                if (0 < buffer.Length)
                {
                    buffer.Append(" ");
                }
                buffer.Append(executableArg);
            }
            return buffer.ToString();
        }
    }
}
