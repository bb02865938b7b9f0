/*
 * Builds a chain of responsibility by scanning the assembly that defines T for concrete subclasses
 * of T and creating one instance of each. Load links each instance to the one found after it and
 * returns the first. Types passed in the ignore list are left out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Velneto.RetailPlatform.Config;

namespace Velneto.DPS.LabelPrinter
{
	public static class Skip
	{
		public static string token = "@%sk&1p%thIs#@";
	}

    public abstract class ChainOfResponsibilty<T> 
    {
        protected T next;
        /// <summary>
        /// Stores the successor and returns it rather than this, so the caller can step along the
        /// chain by keeping the result.
        /// </summary>
        public T Next(T next)
        {
            this.next = next;
            return next;
        }
    }

    public class CollectChain
    {
        public static T Load<T>(params Type[] ignore) where T : ChainOfResponsibilty<T>
        {
            // An empty list makes the index below throw ArgumentOutOfRangeException.
            List<T> allInstances = GetInstances<T>(ignore);

            // set up the chain of responsibility
            ChainOfResponsibilty<T> firstWorker = (ChainOfResponsibilty<T>)allInstances[0];
            ChainOfResponsibilty<T> worker = firstWorker;
            for (int i = 1; i < allInstances.Count; i++)
            {
                // With instances A, B and C, A's next becomes B and B's next becomes C, and A is
                // returned.
                worker = (ChainOfResponsibilty<T>)worker.Next(allInstances[i]);
            }

            return (T)firstWorker;
        }

        static List<T> GetInstances<T>(params Type[] ignore)
        {
            List<T> retVal = new List<T>();
            foreach (Type type in typeof(T).Assembly.GetTypes())
            {
                if (type.IsSubclassOf(typeof(T)) && !type.IsAbstract && !ignore.Contains(type))
                {
                    // Each type needs a parameterless constructor. Chain order follows the order
                    // GetTypes yields the types.
                    retVal.Add((T)Activator.CreateInstance(type));
                }
            }
            return retVal;
        }
    }
}
