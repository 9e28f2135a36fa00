/*
 * Platform-supplied scanner whose ScanAsync completes with the scanned text.
 */
using System.Threading.Tasks;

namespace Card.Interfaces
{
    public interface IQRCodeScanner
    {
        Task<string> ScanAsync();
    }
}
