// Stand-in for the WCF RIA Services client: the base of the application's context, which makes
// the context that is created the one Current gives.
namespace System.ServiceModel.DomainServices.Client.ApplicationServices
{
    public abstract class WebContextBase
    {
        protected WebContextBase() => Current = this;

        public static WebContextBase Current { get; private set; }
    }
}
