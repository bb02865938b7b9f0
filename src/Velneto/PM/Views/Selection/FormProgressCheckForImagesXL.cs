/*
 * Shows the failure dialog for an image check in progress, and can follow it with a file listing.
 * The failure handler moves onto the UI thread, marks the form as failed and builds a message key
 * from the current context and error. A second button opens the controller's directory listing
 * unless the controller says listing is unsupported.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.CommonForms;
using Velneto.RetailPlatform.Media;
using System.Drawing;


namespace Velneto.PM.Views.Selection
{
	public class FormProgressCheckForImagesXL : FormProgressXL
	{
		public FormProgressCheckForImagesXL(ViewSettings viewSettings)
			:
			base(viewSettings)
		{
		}
		protected override void MyController_OnProgressFailure(object controller, ProgressFailureArgs failureInfo)
		{
			string ButtonDatabaseKeys;
			// Controller events can arrive off the UI thread, so the call re-enters through Invoke
			// before any dialog is created.
			if (this.InvokeRequired)
			{
				ProgressFailureHandler h = MyController_OnProgressFailure;
				this.Invoke(h, new object[] { controller, failureInfo });
			}
			else
			{
				bFailure = true;
				// Both buttons are offered by default, and the second is dropped below when
				// listing is unsupported.
				ButtonDatabaseKeys = "Dialog.Button.OK,CheckMedia.Button";
				if (MyController.ShowFailure())
				{

					StringBuilder sbTitle = new StringBuilder(currentContext);

					// With context C and error E the key becomes C.Failure.E, and an empty error
					// gives C.Failure.
					if (failureInfo.error.Length > 0)
					{
						sbTitle.Append(".Failure.");
						sbTitle.Append(failureInfo.error);
					}
					else
						sbTitle.Append(".Failure");

					if (failureInfo.arg0 != null)
					{
						// The key is resolved to text here so arg0 can be appended, which means
						// the message box then receives finished text rather than a key.
						sbTitle = new StringBuilder(MediaSupport.Instance.GetTextString(sbTitle.ToString()));
						sbTitle.Append(Environment.NewLine);

						sbTitle.Append(failureInfo.arg0);
					}
					// check if can show dirListing
					IFormProgressCheckForImages iProgressCheckForImages = MyController as IFormProgressCheckForImages;
					if (iProgressCheckForImages != null)
					{
						if (!iProgressCheckForImages.SupportsDirListing)
							ButtonDatabaseKeys = "Dialog.Button.OK";
					}

					KioskMessageBoxXL msg = new KioskMessageBoxXL();
                    msg.TextColor = Color.White;
					msg.LabelDatabaseKeys = "Common.Retry,Common.CheckMedia";
					msg.ButtonDatabaseKeys = ButtonDatabaseKeys;
					msg.MessageDatabaseKey = sbTitle.ToString();
					msg.BackgroundDatabaseKey = "Dialog.Background.Alert";
					msg.ShowDialog();
					int clickedButton = msg.ButtonPressed;
					msg.Dispose();
					if (clickedButton == 1)
					{
						FormViewFileListXL viewFileList = new FormViewFileListXL();
						viewFileList.LabelDatabaseKeys = "Common.OK";
						viewFileList.ButtonDatabaseKeys = "Dialog.Button.OK";
						viewFileList.messageLabel.Items.Clear();
						// Each semicolon-separated part becomes one list row.
						string[] rawItems = ((IFormProgressCheckForImages)MyController).DirListing().ToString().Split(new char[] { ';' });
						foreach (string item in rawItems)
						{
							viewFileList.messageLabel.Items.Add(item);
						}
						viewFileList.BackgroundDatabaseKey = "Dialog.Background.Alert";
						viewFileList.ShowDialog();
						viewFileList.Dispose(); viewFileList = null;

					}
				}
				
			}
		}
	}
}
