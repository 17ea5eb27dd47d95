// Stand-in for SevenZipSharp that hands the work to the `7z` command: archive format and compression level.
namespace SevenZip
{
    public enum OutArchiveFormat
    {
        SevenZip
    }

    /// <summary>
    /// Values are 7z's -mx levels.
    /// </summary>
    public enum CompressionLevel
    {
        Ultra = 9
    }
}
