/*
 * Declares the service as one object that takes concurrent calls, holding an output formatter and
 * a connector wrapper that all calls share.
 */
using System;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Windows;
using System.Runtime.Serialization.Formatters.Binary;
using Velneto.RetailPlatform.IprIpc;


namespace Velneto.RetailPlatform.IprIpc
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public partial class IprService : IIprService
    {
        private BinaryFormatter _outputFormatter = new BinaryFormatter();
        private static IprConnectorWrapper _wrapper;

       /// <summary>
       /// Runs once, before first use, so every instance and call goes through the same wrapper.
       /// </summary>
       static IprService()
        {
            _wrapper = new IprConnectorWrapper();
        }
        public IprService()
        {
            
        }
    }
}
