using System;
using Business.DataAccess.DataAccessFactory;

namespace Business
{
    /// <summary>
    /// Base of the business classes: GetInformation reads through the data-access object that the
    /// factory gives for TData, and IsValid tells whether that read worked.
    /// </summary>
    public abstract class Business<TInfo, TData>
    {
        private bool valid;

        protected TData Data { get; } = DataFactory.Create<TData>();

        public TInfo GetInformation()
        {
            try
            {
                TInfo info = Read();
                valid = true;
                return info;
            }
            catch (Exception ex)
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

        protected abstract TInfo Read();
    }
}
