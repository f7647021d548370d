/*
 * Contract for posting text or bytes, getting, and requesting help per entity ID.
 */
namespace TorraNor.Utilities.Web
{
    public interface ImpnServiceConnector
    {
        string Post(string entityID, string payLoad);
        string Post(string entityID, byte[] payLoad);
        string Get(string entityID);

        string Help(string entityID);
    }

   
}
