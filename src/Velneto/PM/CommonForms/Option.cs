/*
 * Mutable option record holding a database key and an enabled flag; the parameterless constructor
 * leaves the key null and the option disabled.
 */
namespace Velneto.PM.CommonForms
{
	public class Option : FormOptions.IOption
	{
		private string _key = null;
		private bool _enabled = false;

		public Option()
		{
		}
		
		public Option(string key, bool enabled)
		{
			_key = key;
			_enabled = enabled;
		}

		public string DatabaseKey
		{
			get
			{
				return _key;
			}
			set
			{
				_key = value;
			}
		}

		public bool Enabled
		{
			get
			{
				return _enabled;
			}
			set
			{
				_enabled = value;
			}
		}
	}
}
