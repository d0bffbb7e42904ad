namespace A;

// The type of PackedRecord's data field (src/A/WindowMessagesAndInterop.cs); nothing else names it.
internal sealed class VG
{
}
