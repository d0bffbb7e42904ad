// Stand-in for Fleck's LogLevel (merged into the obfuscated build as A.QM).
namespace A;

internal enum QM
{
    Debug,
    Info,
    Warn,
    Error
}
