/*
 * Declares an empty public class in the model namespace, without members.
 */
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;
using Microsoft.Win32;

namespace SquidConfigurator2.model
{
    public class ModelConverter
    {
    }
}
