/*
 * Asks the platform to scan a barcode and returns the result as a string.
 */
using System.Threading.Tasks;

using Xamarin.Forms;

namespace Solrato
{
    public interface IScanBarcode
    {
        Task<string> ScanBarcode();
    }
}
