// Stand-in, not the vendor's code: the admin API of the local Sentinel licence manager service
// (port 1947), which no registry serves. It reads and writes the service's state in the file that
// StandInState names instead of connecting to the service.
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace SafeNet.Sentinel
{
    public class AdminApi
    {
        public AdminApi(string host, int port, string password)
        {
        }

        public AdminStatus connect()
        {
            return StandInState.Open() == null ? AdminStatus.LmNotFound : AdminStatus.StatusOk;
        }

        /// <summary>
        /// Answers an &lt;admin&gt; request with a copy of each element of the state it names, such as
        /// config or license_manager.
        /// </summary>
        public AdminStatus adminGet(string scope, string format, ref string info)
        {
            StandInState state = StandInState.Open();
            if (state == null)
            {
                return AdminStatus.LmNotFound;
            }
            try
            {
                XElement request = XElement.Parse(format);
                if (request.Name != "admin")
                {
                    info = $"No {request.Name} request can be answered";
                    return AdminStatus.InvalidRequest;
                }
                var response = new XElement("admin_response");
                foreach (XElement asked in request.Elements())
                {
                    XElement held = state.Root.Element(asked.Name);
                    if (held == null)
                    {
                        info = $"No {asked.Name} can be answered";
                        return AdminStatus.InvalidRequest;
                    }
                    response.Add(held);
                }
                info = response.ToString();
                return AdminStatus.StatusOk;
            }
            catch (XmlException e)
            {
                info = e.Message;
                return AdminStatus.InvalidRequest;
            }
        }

        /// <summary>
        /// Applies a &lt;config&gt; action: each emsurl not yet known is added, and writeconfig saves
        /// the state.
        /// </summary>
        public AdminStatus adminSet(string action, ref string info)
        {
            StandInState state = StandInState.Open();
            if (state == null)
            {
                return AdminStatus.LmNotFound;
            }
            try
            {
                XElement request = XElement.Parse(action);
                if (request.Name != "config")
                {
                    info = $"No {request.Name} action can be applied";
                    return AdminStatus.InvalidRequest;
                }
                XElement config = state.Root.Element("config");
                if (config == null)
                {
                    state.Root.Add(config = new XElement("config"));
                }
                foreach (XElement emsurl in request.Elements("emsurl"))
                {
                    if (!config.Elements("emsurl").Any(e => e.Value == emsurl.Value))
                    {
                        config.Add(new XElement("emsurl", emsurl.Value));
                    }
                }
                if (request.Element("writeconfig") != null)
                {
                    state.Save();
                }
                info = string.Empty;
                return AdminStatus.StatusOk;
            }
            catch (XmlException e)
            {
                info = e.Message;
                return AdminStatus.InvalidRequest;
            }
        }
    }
}
