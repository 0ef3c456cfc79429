using System;
using System.Collections.Generic;
using System.IO;
using System.Management;
using Business.DataAccess.DataAccessFactory;
using Business.DataAccess.Interfaces;
using Entity;

namespace Business
{
    /// <summary>
    /// Base of the business classes: GetInformation reads through the data-access object that the
    /// factory gives for TData, and IsValid tells whether that read worked. Data that can't be
    /// read (WMI, a file, no instance) makes it invalid; other faults, such as an unreachable
    /// support web service, go to the caller.
    /// </summary>
    public abstract class Business<TInfo, TData> where TData : IData<TInfo>
    {
        protected bool valid;

        protected TData Data { get; } = DataFactory.Create<TData>();

        public TInfo GetInformation()
        {
            try
            {
                TInfo info = Data.Read();
                valid = true;
                return info;
            }
            catch (Exception ex) when (ex is ManagementException || ex is IOException || ex is InvalidOperationException || ex is FormatException)
            {
                RenvoVel.ErrorHandler.getInstance().handle(ex);
                valid = false;
                return default(TInfo);
            }
        }

        public bool IsValid()
        {
            return valid;
        }

        /// <summary>
        /// The enabled definition of an alert key when its rule trips with the definition's
        /// threshold, else null.
        /// </summary>
        protected static Alert MainAlert(List<Alert> definitions, string name, Func<int, bool> trips)
        {
            Alert definition = definitions == null ? null : definitions.Find(a => a.Name == name && a.Enabled);
            return definition != null && trips(definition.Threshold) ? definition : null;
        }
    }
}
