// Stand-in for Fleck's LogLevel.
namespace Fleck;

internal enum LogLevel
{
    Debug,
    Info,
    Warn,
    Error
}
