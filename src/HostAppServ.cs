using Teigha.DatabaseServices;
using Teigha.Runtime;

namespace AlriLia
{
    /// <summary>
    /// The application's host services for Teigha. doPrint sets an instance as
    /// HostApplicationServices.Current before it opens a drawing.
    /// </summary>
    public class HostAppServ : HostApplicationServices
    {
        Services teighaServices;

        public HostAppServ(Services services)
        {
            teighaServices = services;
        }
    }
}
