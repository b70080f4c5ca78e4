/*
 * Units a file size can be expressed in: bytes or megabytes.
 */
namespace Utilities.Files
{
    public enum FileSizeType {Bytes, MegaBytes}
}
