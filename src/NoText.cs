namespace A;

// no text (a string never set: the value EndEdit clears the backup song's fields with)
internal sealed class NoText
{
    internal static string Value;
}
