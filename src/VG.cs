namespace A;

// The type of PackedRecord's data field (Seltator21/obj/VersionInfo.20789.0.cs); nothing else names it.
internal sealed class VG
{
}
