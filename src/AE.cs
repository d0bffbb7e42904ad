namespace A;

// The type of AeHolder.Value (src/A/WindowMessagesAndInterop.cs); nothing else names it.
internal sealed class AE
{
}
