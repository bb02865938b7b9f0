/*
 * Product edits tied to a session that remember which product items want to hear about committed
 * edits. Recorders are kept as identifiers rather than objects. On a committed EndEdit, each
 * identifier is turned back into a product item through the session's "mike" business object, and
 * that item is told about the current edit before the base class finishes. Dispose releases the
 * supplier and every helper, and later calls do nothing.
 */
using System;
using System.Collections;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.Imaging.ImageObjects;

namespace Velneto.PM.MIKEObjects
{
    [Serializable]
    public class ProdItemProductEdits : ProductEdits, IReportEdit, IDisposable
    {

        /// <summary>
        /// Lets a second Dispose call return at once.
        /// </summary>
        bool _disposed = false;

        /// <summary>
        /// Not serialized, so after deserialization the session is null. It must be set again
        /// through Session before a committed EndEdit with recorders, or the lookup fails and is
        /// rethrown as a wrapped exception.
        /// </summary>
        [NonSerialized]
        private ISession _session;
        /// <summary>
        /// Holds ProductItemIdentifier values without duplicates. EndEdit casts each entry back to
        /// that type.
        /// </summary>
        ArrayList _editRecorders = new ArrayList();

        public ProdItemProductEdits(ImageEdits sourceImage, ISession session)
            : base(sourceImage)
        {
            _session = session;
        }

        #region IDisposable Members

        public new void Dispose()
        {
            if (_disposed)
                return;

			// If the supplier implements IDisposable, be sure to dispose of it...
			IDisposable disp = this.Supplier as IDisposable;
			if(disp != null)
			{
				disp.Dispose();
			}

            // Disposes every helper value that is IDisposable but leaves the entries in mHelpers.
            System.Collections.IDictionaryEnumerator oEnum = mHelpers.GetEnumerator();
			while(oEnum.MoveNext())
			{
				disp = oEnum.Value as IDisposable;
				if(disp != null)
				{
					disp.Dispose();
				}
			}

            // Set only after all disposals, so if one throws, a later call retries everything.
            _disposed = true;
        }

        #endregion

        public void RemoveEditHelpers(string[] editsToRemove)
        {
            for (int i = 0; i < editsToRemove.Length; i++)
            {
                // Nothing is removed unless mDefaultEditsSet is true. Names not present in Helpers
                // are skipped. Each removed helper is disposed first.
                if (mDefaultEditsSet && Helpers.ContainsKey(editsToRemove[i]))
                {
                    IDisposable disp = Helpers[editsToRemove[i]] as IDisposable;
                    if (disp != null)
                    {
                        disp.Dispose();
                    }
                    Helpers.Remove(editsToRemove[i]);
                }
            }
        }

        #region ProductEdits and IReportEdit overrrides

        public ISession Session
        {
            get { return _session; }
            set { _session = value; }
        }

        public override void EndEdit(bool commit)
        {
            // Recorders hear only about committed edits with a current edit. The first failure
            // stops the loop, and base.EndEdit is then not reached.
            if (commit && CurrentEdit != null)
            {
                for (int j = 0; j < _editRecorders.Count; j++)
                {
                    try
                    {
                        IConvertIDToObject iConv = (IConvertIDToObject)_session.GetBusinessObject("mike");
                        IProductItem prodItem = (IProductItem)iConv.ConvertProductItemID((ProductItemIdentifier)_editRecorders[j]);
                        // Items that do not implement IRecordEdit are skipped silently.
                        IRecordEdit editReporter = prodItem as IRecordEdit;
                        if (editReporter != null)
                        {
                            editReporter.RecordEdit(this, CurrentEdit);
                        }
                    }
                    catch (Exception e)
                    {
                        throw new Exception("ProdItemProductEdits:EndEdit - exception using the IConvertIDToObject interface to get an IProductItem object in order to notify that object about an edit being applied", e);
                    }
                }
            }

            base.EndEdit(commit);
        }

        public override ProductEdits Clone(bool bCloneImageEditsToo)
        {
            // Without image cloning, the copy shares this object's ImageEdits. In both cases it
            // shares the session.
            ImageEdits oImageEdits = Source;
            if (bCloneImageEditsToo)
            {
                oImageEdits = Source.Clone();
            }

            ProdItemProductEdits retObject = new ProdItemProductEdits(oImageEdits, _session);
            base.CloneProductEditsMembers(retObject);
            return retObject;
        }

        public void AddEditRecorder(IRecordEdit editRecorder)
        {
            IProductItem prodItem = editRecorder as IProductItem;
            if (prodItem == null)
            {
                throw new Exception("ProdItemProductEdits:EditRecorder - the object being added as an IRecordEdit object is not an object that implements the IProductItem interface");
            }
            // Containment uses the identifier's equality, so registering the same item twice keeps
            // one entry.
            if (!_editRecorders.Contains(prodItem.Identifier))
            {
                _editRecorders.Add(prodItem.Identifier);
            }
        }

        public void RemoveEditRecorder(IRecordEdit editRecorder)
        {
            IProductItem prodItem = editRecorder as IProductItem;
            if (prodItem == null)
            {
                throw new Exception("ProdItemProductEdits:RemoveEditRecorder - the object being removed as an IRecordEdit object is not an object that implements the IProductItem interface");
            }
            // Removing an item that was never added does nothing. A recorder that is not a product
            // item throws, as in AddEditRecorder.
            if (_editRecorders.Contains(prodItem.Identifier))
            {
                _editRecorders.Remove(prodItem.Identifier);
            }
        }

        #endregion
    }
}
