using System.Collections;
using ALARMOBJECTSLib;

namespace Velneto.RetailPlatform.Alarm
{
	/// <summary>
	/// Helper class .NET applications can use to generate alarms.
	/// </summary>
	public class AlarmGenerator
	{
		/// <summary>
		/// Constructor; use the factory <see cref="Create"/> to share generators.
		/// </summary>
		/// <param name="sourceType">The alarm source type</param>
		/// <param name="sourceName">The alarm source name</param>
		/// <param name="componentName">The alarm component name</param>
		public AlarmGenerator( string sourceType, string sourceName, string componentName )
		{
			mAlarmCollection = new EpxAlarmCollectionClass();
			mAlarmCollection.Init( sourceType, sourceName, componentName );
		}
		/// <summary>
		/// Returns the cached alarm generator for the given source, creating it if needed.
		/// </summary>
		/// <param name="sourceType">The alarm source type</param>
		/// <param name="sourceName">The alarm source name</param>
		/// <param name="componentName">The alarm component name</param>
		/// <returns><see cref="AlarmGenerator"/> to be used to raise alarms.</returns>
		static public AlarmGenerator Create( string sourceType, string sourceName, string componentName )
		{
			string ID = sourceType + "/" + sourceName + "/" + componentName;
			object pGenerator = AlarmGenerator.AllGenerators[ID];
			if ( pGenerator == null )
			{
				pGenerator = new AlarmGenerator( sourceType, sourceName, componentName );
				AlarmGenerator.AllGenerators[ID] = pGenerator;
			}
			return (AlarmGenerator)pGenerator;
		}
		/// <summary>
		/// raise alarm
		/// </summary>
		/// <param name="alarmId">The alarm id passed to <see cref="IEpxAlarmCollection.Add"/>.</param>
		/// <param name="alarmClass">Specify the alarm class</param>
		public void raiseAlarm( string alarmId, tagAlarmClass alarmClass )
		{
			object pObject = mAlarmCollection.Add( alarmId, alarmClass, 0, "" );
			try
			{
				IEpxAlarm pAlarm = pObject as IEpxAlarm;
				pAlarm.Raise();
			}
			catch
			{
				System.Windows.Forms.MessageBox.Show( "Error raising alarm" + alarmId );
				mAlarmCollection.Delete( pObject );
			}
		}
		#region Private and protected members
		// member vars
		protected IEpxAlarmCollection mAlarmCollection;
		//hash table of references to AlarmGenerators
		static protected Hashtable AllGenerators = new Hashtable();
		#endregion
	}
}
