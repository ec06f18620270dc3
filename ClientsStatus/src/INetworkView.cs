/*
 * Declares the calls a view implements to add, update and remove client entries.
 */
namespace ClientsStatus
{
    public interface INetworkView
    {
        void AddClient(string clientName, string clientNumber, bool value);
        void UpdateClient(string clientName, string clientNumber, bool value);

        void DeleteClient(string name, string number);
    }
}
