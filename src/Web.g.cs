using System.ComponentModel.DataAnnotations;
using System.ServiceModel.DomainServices.Client;
using System.ServiceModel.DomainServices.Client.ApplicationServices;

namespace SLClientMapsSimple
{
    /// <summary>
    /// Context used to access the application services of the web site
    /// </summary>
    public sealed class WebContext : WebContextBase
    {
        public WebContext()
        {
        }

        #region Properties

        /// <summary>
        /// Gets the singleton context instance
        /// </summary>
        public new static WebContext Current
        {
            get
            {
                return ((WebContext)(WebContextBase.Current));
            }
        }

        #endregion
    }
}
