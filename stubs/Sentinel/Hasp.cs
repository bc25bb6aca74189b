// Stand-in, not the vendor's code: the vendor's licensing API for the keys, a device that can't be
// had here. It answers from the state of the local service that SafeNet.Sentinel.StandInState
// names. A C2V is <c2v host="service id"> with the key it describes, recipient information is
// <location id="service id" host="host name"/>, and an H2H is <h2h recipient="service id"> with
// the key it moves. No V2C can be verified here, so every V2C is refused.
using System.Xml;
using System.Xml.Linq;
using SafeNet.Sentinel;

namespace Aladdin.HASP
{
    public static class Hasp
    {
        /// <summary>
        /// Format "updateinfo": the C2V of the one key in scope; "host_fingerprint": the C2V of
        /// this service alone; a &lt;haspformat root="location"/&gt;: the recipient information;
        /// any other &lt;haspformat root="..."/&gt;: the keys in scope under that root.
        /// </summary>
        public static HaspStatus GetInfo(string scope, string format, string vendorCode, ref string info)
        {
            StandInState state = StandInState.Open();
            if (state == null)
            {
                return HaspStatus.ServiceNotFound;
            }
            try
            {
                XElement[] keys = state.Keys(scope);
                if (format == "updateinfo")
                {
                    if (keys.Length != 1)
                    {
                        return HaspStatus.KeyNotFound;
                    }
                    info = new XElement("c2v", new XAttribute("host", state.Id), keys[0]).ToString();
                }
                else if (format == "host_fingerprint")
                {
                    info = new XElement("c2v", new XAttribute("host", state.Id)).ToString();
                }
                else
                {
                    string root = (string)XElement.Parse(format).Attribute("root");
                    info = root == "location"
                        ? new XElement("location", state.Root.Attribute("id"), state.Root.Attribute("host")).ToString()
                        : new XElement(root, keys).ToString();
                }
                return HaspStatus.StatusOk;
            }
            catch (XmlException)
            {
                return HaspStatus.InvalidRequest;
            }
        }

        /// <summary>
        /// Applies an H2H addressed to this service: its key joins the state.
        /// </summary>
        public static HaspStatus Update(string updateData, ref string acknowledgeData)
        {
            StandInState state = StandInState.Open();
            if (state == null)
            {
                return HaspStatus.ServiceNotFound;
            }
            XElement update;
            try
            {
                update = XElement.Parse(updateData);
            }
            catch (XmlException)
            {
                return HaspStatus.InvalidRequest;
            }
            if (update.Name != "h2h")
            {
                return HaspStatus.UpdateNotVerifiable;
            }
            if ((string)update.Attribute("recipient") != state.Id)
            {
                return HaspStatus.UpdateForOtherHost;
            }
            state.Root.Add(update.Elements("key"));
            state.Save();
            acknowledgeData = string.Empty;
            return HaspStatus.StatusOk;
        }

        /// <summary>
        /// A &lt;rehost/&gt; action moves the one key in scope out of this state into an H2H for the
        /// recipient that the recipient information names.
        /// </summary>
        public static HaspStatus Transfer(string action, string scope, string vendorCode, string recipient, ref string info)
        {
            StandInState state = StandInState.Open();
            if (state == null)
            {
                return HaspStatus.ServiceNotFound;
            }
            try
            {
                XElement location = XElement.Parse(recipient);
                string recipientId = (string)location.Attribute("id");
                if (XElement.Parse(action).Name != "rehost" || location.Name != "location" || recipientId == null)
                {
                    return HaspStatus.InvalidRequest;
                }
                XElement[] keys = state.Keys(scope);
                if (keys.Length != 1)
                {
                    return HaspStatus.KeyNotFound;
                }
                keys[0].Remove();
                state.Save();
                info = new XElement("h2h", new XAttribute("recipient", recipientId), keys[0]).ToString();
                return HaspStatus.StatusOk;
            }
            catch (XmlException)
            {
                return HaspStatus.InvalidRequest;
            }
        }
    }
}
