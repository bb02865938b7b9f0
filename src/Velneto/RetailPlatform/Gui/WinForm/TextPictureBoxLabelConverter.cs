using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;
using Velneto.RetailPlatform.Media;

namespace Velneto.RetailPlatform.Gui.WinForm
{
	/// <summary>
	/// The object creation description for a TextPictureBoxLabel
	/// </summary>
	public class TextPictureBoxLabelConverter : TypeConverter
	{
		#region TypeConverter Overrides

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			// check for descriptor
			if (destinationType == typeof(InstanceDescriptor)) 
			{
				return true; // next step is ConvertTo
			}

			return base.CanConvertTo(context, destinationType);
		}

		// called after "CanConvertTo" in order to convert form this type to another type.
		// key to serialization.

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			// check the incoming type, and check the destination type
			if (destinationType == typeof(InstanceDescriptor) && value is TextPictureBoxLabel) 
			{
				// cast the object into a text label
				TextPictureBoxLabel icon = (TextPictureBoxLabel) value;

				// this code allows you to serialize ANY TextPictureBoxLabel
				// through its full constructor
				Type[] ctorParams = new Type[] {
					typeof(string),
					typeof(string),
					typeof(System.Drawing.Point),
					typeof(System.Drawing.Size),
					typeof(System.Drawing.Font),
					typeof(TextCategory),
					typeof(System.Drawing.Color),
					typeof(System.Drawing.ContentAlignment),
					typeof(bool),
					typeof(string)};

				ConstructorInfo ctor = typeof(TextPictureBoxLabel).GetConstructor(ctorParams);
				if (ctor != null) 
				{
					return new InstanceDescriptor(ctor, new Object[] { icon.Text, icon.DatabaseKey, icon.Location, icon.Size, icon.Font, icon.FontCategory, icon.ForeColor, icon.TextAlign, icon.Visible, icon.Name });
				}
			}

			// otherwise do the nominal
			return base.ConvertTo(context, culture, value, destinationType);
		}
		#endregion
	}
}
