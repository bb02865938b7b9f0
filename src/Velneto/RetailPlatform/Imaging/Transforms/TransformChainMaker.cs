using System;
using System.Text;
using System.Collections;
using Velneto.RetailPlatform.Imaging.Common;


namespace Velneto.RetailPlatform.Imaging.Transforms
{
	/// <summary>
	/// Assembles transforms into a processing chain.
	/// </summary>
	public class TransformChainMaker
	{


		/// <summary>
		/// Combines an array of 1 or more transforms into a
		/// connected chain.  This function sorts and orders the transforms internally, based on color space precedence as determined by 
		/// ITransform.Precedence.  If the color space of the source or the output color space differs with the color space
		/// of the transforms in the chain, color conversion operations are added.
		/// </summary>
        /// <param name="xforms">An array of 1 or more transforms.</param>
		/// <param name="outColorSpace">The color space the output of the chain
		///    must be in.  This may be any value of the ColorSpaceNames enum except for
		///    ColorSpaceNames.SameAsInput, because the chain has no input.</param>
		/// <param name="inColorSpace">The color space that the input to the chain
		///    will be.  This parameter is only used if the lowest precedence transform
		///    in the chain is not a source.  If that transform does not return a real color space
		///    in ITransform.OutputColorSpace (i.e. one of the ColorSpaceNames enum values
		///    other than ColorSpaceNames.Any or ColorSpaceNames.SameAsInput), then
		///    that value is determined from the value of this parameter.</param>
		public static ITransform MakeChain(ITransform[] xforms, string outColorSpace, string inColorSpace)
		{
			// Check args
			if (xforms == null)
			{
				throw new Exception("Null array passed to TransformChainMaker.MakeChain");
			}
			if (xforms.Length == 0)
			{
				throw new Exception("Empty array passed to TransformChainMaker.MakeChain");
			}
			if (outColorSpace == null)
			{
				throw new Exception("Null output color space passed to TransformChainMaker.MakeChain");
			}

			// Copy array to array list, skipping null entries and
			// items with precedence < 0
			ArrayList list = new ArrayList(xforms.Length);
			for (int i = 0; i < xforms.Length; i++)
			{
				if ((xforms[i] != null) && (xforms[i].Precedence >= 0))
				{
					list.Add(xforms[i]);
				}
			}
			list.Sort(XformSort);

			// Check count
			if (list.Count == 0)
			{
				throw new Exception("Array passed to TransformChainMaker.MakeChain contained no transforms or only " +
					        "color conversion transforms (which are ignored)");
			}

			// Call worker method
			return MakeChain_internal(list, outColorSpace, inColorSpace);
		}


		/// <summary>
		/// Non-public worker method for MakeChain.  See MakeChain for usage comments.
		/// </summary>
		private static ITransform MakeChain_internal(ArrayList arr, string outColorSpace, string inColorSpace)
		{
			// Init
			string headOutputColorSpace = null;

			// Increment transform's reference count so that when we call this.AppendTransform,
			// we can call SetSource(currTail) followed by currTail.Release()
			ITransform chain = (ITransform) arr[0];
			chain.AddRef();

			try
			{
				// If lowest precedence transform is a source, we get its output color space
				// and call Append to build the chain
				if (!(chain.Xform is IMXMEMORYSOURCECTRLLib.IImxSource))
				{
					// Throw if caller did not pass in an input color space
					if ((inColorSpace == null) || (inColorSpace.Length == 0))
					{
						throw new Exception("Lowest precedence transform passed to TransformChainMaker.MakeChain " + 
							"must be a source, if you pass in NULL or an empty string for inColorSpace");
					}
					
					// Throw if inColorSpace is ColorSpaceNames.Any or ColorSpaceNames.SameAsInput
					if (inColorSpace == ColorSpaceNames.Any)
					{
						string msg = string.Format("inColorSpace argument to TransformChainMaker.MakeChain (when needed) " +
							                         "may not be set to \"{0}\"", ColorSpaceNames.Any);
						throw new Exception(msg);
					}
					if (inColorSpace == ColorSpaceNames.SameAsInput)
					{
						string msg = string.Format("inColorSpace argument to TransformChainMaker.MakeChain (when needed) " +
							                         "may not be set to \"{0}\"", ColorSpaceNames.SameAsInput);
						throw new Exception(msg);
					}

					// Insert conversion to preferred processing color space, if there is one
					if (ShouldSwitchToPreferredProcessingSpace(chain, inColorSpace))
					{
						ITransform temp = chain;
						chain = null;
						temp.Release();
						chain = GetColorConversion(inColorSpace, PreferredProcessingSpace);
						inColorSpace = PreferredProcessingSpace;
					}
						
						// Insert color conversion, if needed
					else if (!InputColorSpaceOK(chain, inColorSpace))
					{
						ITransform temp = chain;
						chain = null;
						temp.Release();
						chain = GetColorConversion(inColorSpace, ((ITransform) arr[0]).InputColorSpaces[0]);
						inColorSpace = ((ITransform) arr[0]).InputColorSpaces[0];
					}

					// No preferred proc space, input is OK
					else
					{
						ITransform temp = chain;
						chain = null;
						temp.Release();
						chain = GetColorConversion(inColorSpace, inColorSpace); // A no-op
					}
				}
					// Else first transform is a source
				else
				{ 
					// Get output color space of source
					headOutputColorSpace = chain.OutputColorSpace;
					if ((headOutputColorSpace == null) || (headOutputColorSpace.Length == 0))
					{
						throw new Exception("Lowest precedence transform (an IImxSource) passed to " +
							"TransformChainMaker.MakeChain return null or empty string for output color space");
					}
					if ((headOutputColorSpace == ColorSpaceNames.SameAsInput) || (headOutputColorSpace == ColorSpaceNames.Any))
					{
						string msg = string.Format("Lowest precedence transform (an IImxSource) passed to " +
							"TransformChainMaker.MakeChain return \"{0}\" for output color space", headOutputColorSpace);
						throw new Exception(msg);
					}
				}

				// If outColorSpace is still null, call transform.OutputColorSpace
				if (headOutputColorSpace == null)
				{
					headOutputColorSpace = chain.OutputColorSpace;
					if ((headOutputColorSpace == null) || (headOutputColorSpace.Length == 0))
					{
						throw new Exception("Transform return null or empty string for output color space");
					}
					if ((headOutputColorSpace == ColorSpaceNames.Any) || (headOutputColorSpace == ColorSpaceNames.SameAsInput))
					{
						headOutputColorSpace = inColorSpace;
					}
				}

				// If first item in list is the same as chain, remove it from list
				if (Object.ReferenceEquals(chain, arr[0]))
				{
					arr.RemoveAt(0);
				}

				// Call Append method to build chain
				Append(arr, ref chain, ref headOutputColorSpace, outColorSpace);
			}
			catch
			{
				// Release chain, if any
				if (chain != null)
				{
					chain.Release();
					chain = null;
				}

				// Rethrow
				throw;
			}

			// Return chain
			return chain;
		}


		/// <summary>
		/// Inserts a transform into an existing transform chain.
		/// </summary>
		public static ITransform InsertTransform(ITransform xform, ITransform chain, string outColorSpace, string inColorSpace)
		{
			// Check args
			if (xform == null)
			{
				throw new Exception("Null transform passed to TransformChainMaker.InsertTransform");
			}
			if (chain == null)
			{
				throw new Exception("Null chain passed to TransformChainMaker.InsertTransform");
			}
			if (outColorSpace == null)
			{
				throw new Exception("Null output color space passed to TransformChainMaker.InsertTransform");
			}

			// Init
			string outputColorSpace = null;
			ITransform result = null;
			ArrayList xforms = new ArrayList();
			ArrayList extraRefTransforms = new ArrayList();

			try
			{
				// Iterate each link in the chain and accumulate a list of transforms in the chain whose
				// precedence is below that of the new transform
				for (ITransform curr=chain; curr!=null; curr=curr.Source_NoAddRef)
				{
					if (curr.Precedence >= 0)
					{
						// If the precedence of the remaining transforms in the chain is still higher than the
						// new transform we are inserting, then just add this one to the list
						if (XformSort.Compare(curr, xform) > 0)
						{
							xforms.Add(curr);
							extraRefTransforms.Add(curr);
							curr.AddRef();
						}
						    
						    // Else add the new transform to the list, find the output color space of the transform we are
						    // appending to, and call Append to build the rest of the chain and return it to the caller
						else
						{
							extraRefTransforms.Add(xform);
							xform.AddRef();
							xforms.Add(xform);
							xforms.Reverse();
							outputColorSpace = FindOutputColorSpace(curr, inColorSpace);
							result = curr;
							result.AddRef();
							try
							{
								Append(xforms, ref result, ref outputColorSpace, outColorSpace);
							}
							catch
							{
								if (result != null)
								{
									result.Release();
									result = null;
								}
								throw;
							}
						    return result;
						}
					}
				}
				          
				// Get here if we never inserted the transform -- That means the new transform has 
				// lower precedence than the entire chain, so just insert it at the beginning of the
				// chain and return the part of the chain we build here
				extraRefTransforms.Add(xform);
				xform.AddRef();
				xforms.Add(xform);
				xforms.Reverse();
				return MakeChain_internal(xforms, outColorSpace, inColorSpace);
			}
			finally
			{
				// Release extra references added
				for (int i=0; i<extraRefTransforms.Count; i++)
				{
					if (extraRefTransforms[i] != null)
					{
						try
						{
							ITransform curr = (ITransform) extraRefTransforms[i];
							curr.Release();
						}
						catch
						{
						}
					}
				}
			}
		}
        
        
		/// <summary>
		/// Worker method for public methods for building a chain of transforms,
		/// sorted by Precedence (high precedence first).  The method inserts 
        /// color conversion transforms, as necessary, to make sure the transforms
        /// are properly connected.  The method must be passed an array of at least
        /// one transform, sorted from highest to lowest precedence.
		/// </summary>
		/// <param name="xforms">Array of transforms, sorted from highest to
		///    lowest precedence.</param>
		/// <param name="chain">In, In/Out: See Return value.</param>
		/// <param name="currColorSpace">In: See Return value.</param>
		/// <param name="outColorSpace">Out: See Return value.</param>
		/// <returns>
		/// On input, chain must be set to a transform, or null. (Typically, the
		/// case where it has a value is when another chain has been built
		/// elsewhere and linked to a given chain with AppendChain.)
		/// currColorSpace needs to indicate the color space of the source input
		/// from which the given chain will receive its image data -- this 
		/// function is responsible for any needed color space conversion.
		/// 
		/// On output, all of the input transforms will have been connected to
		/// the believed tail of the chain.  The chain output is added by
		/// this function if the transform found at the last index of the array doesn't
		/// output in the same color space.
		/// </returns>
		private static void Append(ArrayList xforms, ref ITransform chain,
			ref string currColorSpace, string outColorSpace)
		{
			// Iterate through each transform in the array, adding it to the end of 
			// the chain, stopping iteration of the transform whose output color space
			// is the same as the output color space value passed in
			for (int i=0; i<xforms.Count; i++)
			{
				// Evaluate next transform
				ITransform curr = (ITransform) xforms[i];
				if (ShouldSwitchToPreferredProcessingSpace(curr, currColorSpace))
				{
					InsertColorConversion(ref chain, ref currColorSpace, PreferredProcessingSpace);
				}
				else if (!InputColorSpaceOK(curr, currColorSpace))
				{
					InsertColorConversion(ref chain, ref currColorSpace, curr.InputColorSpaces[0]);
				}

				curr.SetSource(chain);	// chain now has 2 refs - One from the transform's source, the the other for itself
				chain.Release();
				chain = curr;
				chain.AddRef();

				// Keep track of the last REAL color space seen at the tail of the chain
				if ((chain.OutputColorSpace != ColorSpaceNames.SameAsInput) &&
					(chain.OutputColorSpace != ColorSpaceNames.Any))
				{
					currColorSpace = chain.OutputColorSpace;
				}
			}

			// If currColorSpace equals the passed-in output color space, or the
			// output color space passed in is an ambiguous value, we are done
			if ((currColorSpace == outColorSpace) ||
				(outColorSpace == ColorSpaceNames.Any) ||
				(outColorSpace == ColorSpaceNames.SameAsInput))
			{
				return;
			}

			// Add final color space conversion, if needed
			InsertColorConversion(ref chain, ref currColorSpace, outColorSpace);
		}



		/// <summary>
		/// Locates the output color space of the last REAL color space value encountered in the transform
		/// chain.  This is used in the InsertTransform method as a problem insert a transform into a chain.
		/// </summary>
		private static string FindOutputColorSpace(ITransform chain, string inColorSpace)
		{
			// Iterate until we find an output color space value that is not that of SameAsInput or Any
			for (ITransform curr=chain; curr!=null; curr=curr.Source_NoAddRef)
			{
				if ((curr.OutputColorSpace != ColorSpaceNames.SameAsInput) &&
					(curr.OutputColorSpace != ColorSpaceNames.Any))
				{
					return curr.OutputColorSpace;
				}

				// If we are at the head of the chain at the chain is a source, throw an error.
				if (curr is IMXMEMORYSOURCECTRLLib.IImxSource)
				{
					break;
				}
				if (curr.Source_NoAddRef == null)
				{
					if ((inColorSpace == null) || (inColorSpace.Length == 0))
					{
						throw new Exception("Head of chain is not a source and inColorSpace value passed to TransformChainMaker." +
							"FindOutputColorSpace is NULL or empty");
					}
					if ((inColorSpace == ColorSpaceNames.Any) || (inColorSpace == ColorSpaceNames.SameAsInput))
					{
						string msg = string.Format("Input color space passed to TransformChainMaker.MakeChain cannot " +
							"be \"{0}\" or \"{1}\"", ColorSpaceNames.Any, ColorSpaceNames.SameAsInput);
						throw new Exception(msg);
					}
					return inColorSpace;
				}
			}

			// Should never get here
			throw new Exception("Could not determine output color space of chain");
		}
		

		/// <summary>
		/// Returns true if the passed-in ITransform exposes InputColorSpace
		/// value equal to "inputColorSpace".
		/// </summary>
		private static bool InputColorSpaceOK(ITransform xform, string inputColorSpace)
		{
			// Look for color space in array
			string[] colorSpaces = xform.InputColorSpaces;
			if (colorSpaces == null)
			{
				return false;
			}
			for (int i=0; i<colorSpaces.Length; i++)
			{
				if (colorSpaces[i] == ColorSpaceNames.Any)
				{
					return true;
				}
				if (colorSpaces[i] == inputColorSpace)
				{
					return true;
				}
			}
			return false;
		}


		/// <summary>
		/// Sets the source for the chain to a conversion transform 
		/// whose input color space is currColorSpace and whose output color
		/// space is targetColorSpace, and sets ref var tail to the 
		/// transform, and currColorSpace to targetColorSpace.
		/// </summary>
		private static void InsertColorConversion(ref ITransform tail,
			ref string currColorSpace, string targetColorSpace)
		{
			// Get a new transform
			ITransform xform = GetColorConversion(currColorSpace, targetColorSpace);

			// Append to previous transform
			xform.SetSource(tail);
			tail.Release();
			tail = xform;
			xform = null;

			// Set current color space to the conversion's output color space
			currColorSpace = targetColorSpace;
		}


		/// <summary>
		/// Check out conversion transform for the two rendering intent colorspaces
		/// </summary>
		private static ITransform GetColorConversion(string currColorSpace, string targetColorSpace)
		{
			// Migrate to transform pool.  The transform pool takes a string as a key --
			// we have to build a string with format "currColorSpace-to-targetColorSpace" as
			// the key.
			int len = currColorSpace.Length + targetColorSpace.Length + 10;
			StringBuilder sb = new StringBuilder(len);
			sb.Append(currColorSpace);
			sb.Append("-to-");
			sb.Append(targetColorSpace);
			ITransform xform = TransformPool.CheckOut(sb.ToString());
			if (xform == null)
			{
				string msg = string.Format("Could not get color conversion transform with label \"{0}\" from TransformPool", sb.ToString());
				throw new Exception(msg);
			}

			// Return		
			return xform;
		}

		
		/// <summary>
		/// Called from Append -- determines whether xform should be switched to the
		/// preferred processing color space, as driven by config settings.
		/// </summary>
		private static bool ShouldSwitchToPreferredProcessingSpace(ITransform xform, string currColorSpace)
		{
            // Init from config file
			if (PreferredProcessingSpace == null)
			{
				PreferredProcessingSpace = Velneto.RetailPlatform.Config.Cfg.GetString("ColorSpaceConversion", "PreferredProcessingSpace", "");
				if ((PreferredProcessingSpace == null) || (PreferredProcessingSpace == ColorSpaceNames.Any) || (PreferredProcessingSpace == ColorSpaceNames.SameAsInput))
				{
					PreferredProcessingSpace = "";
				}
			}
			
			// Return false if we don't implement the feature
			if (PreferredProcessingSpace == "")
			{
				return false;
			}

			// Return false if current output space is the same as the preferred processing space
			if (PreferredProcessingSpace == currColorSpace)
			{
				return false;
			}

			// Return true if xform consumes any input, or if it consumes PreferredProcessingSpace
			for (int i=0; i<xform.InputColorSpaces.Length; i++)
			{
				if (xform.InputColorSpaces[i] == ColorSpaceNames.Any)
				{
					return true;
				}
				if (xform.InputColorSpaces[i] == PreferredProcessingSpace)
				{
					return true;
				}
			}
			return false;
		}


		// A member of this class is used to sort the array passed to 
		// MakeChain
		private class TransformSorter: IComparer
		{
			public int Compare(object x, object y)
			{
				ITransform xform1 = x as ITransform;
				ITransform xform2 = y as ITransform;

				if (x == null)
				{
					return -1;
				}
				if (y == null)
				{
					return 1;
				}

				int xformPrecedence1 = xform1.Precedence;
				int xformPrecendence2 = xform2.Precedence;
				if (xformPrecedence1 < xformPrecendence2)
				{
					return -1;
				}
				if (xformPrecedence1 > xformPrecendence2)
				{
					return 1;
				}
				return 0;
			}
		}


		// Static members
		private static TransformSorter XformSort = new TransformSorter();
		private static string PreferredProcessingSpace = null;
	}
}
