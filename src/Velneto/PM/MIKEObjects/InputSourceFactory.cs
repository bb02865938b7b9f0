/*
 * Hands out new input sources, each stamped with an identifier drawn from a counter seeded at
 * construction. New locks the generator while reading its ID property, because each read advances
 * the counter. Identifiers start one above the seed. Once Dispose drops the generator, New throws
 * instead of creating a source.
 */
using System;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.Input;

namespace Velneto.PM.MIKEObjects
{
    public class InputSourceFactory : IInputSourceFactory, IDisposable
    {
        private InputSourceIDGenerator _inputSourceIDGenerator;

        public InputSourceFactory(Int32 initialInputSourceID)
        {
            _inputSourceIDGenerator = new InputSourceIDGenerator(initialInputSourceID);
        }

        #region IDisposable Members

        public void Dispose()
        {
            // Clearing the generator makes every later New call throw. Repeated Dispose calls are
            // harmless.
            _inputSourceIDGenerator = null;
        }

        #endregion

        #region IBusinessObject Members

        public void Init(string data)
        {
        }

        #endregion

        #region IInputSourceFactory Members

        public IInputSource New(ISource Source, string WorkflowName, string CollectionName, Boolean AllowReuse, ISession Session)
        {
            InputSourceIdentifier inputSourceID = null;

            if (_inputSourceIDGenerator != null)
            {
                lock (_inputSourceIDGenerator)
                {
                    // The getter increments the counter, so reading it under the lock keeps
                    // concurrent New calls from receiving the same number.
                    inputSourceID = _inputSourceIDGenerator.InputSourceID;
                }
            }
            else
            {
                // Reached only after Dispose has cleared the generator.
                throw new Exception("InputSourceFactory:New - No class to use in computing an input source ID");
            }

            return new InputSource(Source, WorkflowName, CollectionName, AllowReuse, inputSourceID, Session);
        }
        #endregion

        /// <summary>
        /// Nested class to support the generation of IDs for input sources.
        /// </summary>
        internal class InputSourceIDGenerator
        {
            private Int32 _currentInputSourceID;  // counter, guarantees unique generation

            public InputSourceIDGenerator(Int32 initialInputSourceID)
            {
                _currentInputSourceID = initialInputSourceID;
            }

            public InputSourceIdentifier InputSourceID
            {
                get
                {
                    // Pre-increment: with a seed of 10 the first identifier is 11, then 12.
                    return new InputSourceIdentifier(++_currentInputSourceID);
                }
            }
        }

    }
}
