//DESCRIPTION:
//      Defines utility baseclass for creating serializable proxy objects that recreate a source object
//      when deserialized.
//
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Velneto.RetailPlatform.IprIpc
{
	/// <summary>
	/// Defines base class for implementing serializable proxy objects that recreate the source object when
	/// deserialized.
	/// </summary>
	[Serializable]
	public class SerializableReplacement
	{
		/// <summary>
		/// Construct an instance.
		/// </summary>
		public SerializableReplacement()
		{
		}

		/// <summary>
		/// Construct an instance.
		/// </summary>
		/// <param name="source">The object being proxied</param>
		public SerializableReplacement(object source)
		{
			// Atttempt to save the type for later...
			Type sourceType = source.GetType();
			OriginalType = String.Format("{0},{1}", sourceType.FullName, sourceType.Module.Assembly.FullName);
		}

		/// <summary>
		/// The type of the object being proxied
		/// </summary>
		public string OriginalType { get; set; }

		/// <summary>
		/// Helper method for retrieving private fields for types that don't expose them publically. It's the
		/// responsibility of the derived type to restore the objects private fields on the other side using
		/// SetPrivateFields.
		/// </summary>
		/// <param name="source">The object being proxied</param>
		protected void GetPrivateFields(object source, params string[] ignoreFields)
		{
			FieldInfo[] fields = source.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance);
			foreach (FieldInfo field in fields)
			{
				if (!field.IsStatic &&
				    field.IsPrivate &&
				    !field.IsDefined(typeof(System.Runtime.CompilerServices.CompilerGeneratedAttribute), true) &&
				    !ignoreFields.Contains(field.Name))
				{
					PrivateFields.Add(field.Name, field.GetValue(source));
				}
			}
		}

		/// <summary>
		/// Fields to return to other side.
		/// </summary>
		public Dictionary<string, object> PrivateFields
		{
			get
			{
				if (_privateFields == null)
				{
					_privateFields = new Dictionary<string, object>();
				}
				return _privateFields;
			}
			set
			{
				_privateFields = value;
			}
		}

		private Dictionary<string, object> _privateFields;

		/// <summary>
		/// Helper method for setting private fields for types that don't expose them publically.
		/// </summary>
		/// <param name="destination">The newly created destination object</param>
		protected void SetPrivateFields(object destination)
		{
			foreach (KeyValuePair<string, object> field in PrivateFields)
			{
				FieldInfo fieldInfo = destination.GetType().GetField(field.Key, BindingFlags.NonPublic | BindingFlags.Instance);
				SetPrivateField(fieldInfo, destination, field.Value);
			}
		}

		/// <summary>
		/// <para>Override method for setting private fields when FieldInfo must be manipulated - good for read only fields (this method does nothing)</para>
		/// <para>Example:</para>
		/// <example>
		///  private Dictionary<long, int> _discMediaPageCount = new Dictionary<long, int>();
		///  protected override void SetPrivateField(FieldInfo field, object destination, object value)
		///  {
		///      if (field.Name == "_discMediaPageCount")
		///      {
		///          MemberInfo[] members = field.DeclaringType.GetMember("ResetDiscPageCount", BindingFlags.InvokeMethod | BindingFlags.NonPublic | BindingFlags.Instance);
		///          members[0].Invoke(destination, new object[] { });
		///
		///          MemberInfo[] members1 = field.DeclaringType.GetMember("SetDiscMediaPageCount", BindingFlags.InvokeMethod | BindingFlags.NonPublic | BindingFlags.Instance);
		///          foreach (var item in _discMediaPageCount)
		///          {
		///              members1[0].Invoke(destination, new object[] { item.Key, item.Value });
		///          }
		///      }
		///      else
		///      {
		///          field.SetValue(destination, value);
		///      }
		///  }
		/// </example>
		/// 
		/// </summary>
		/// <param name="field">The FieldInfo used to set object value</param>
		/// <param name="destination">The newly created destination object</param>
		/// <param name="value">The value being assigned</param>
		protected virtual void SetPrivateField(FieldInfo field, object destination, object value)
		{
			field.SetValue(destination, value);
		}
	}
}
