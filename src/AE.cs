namespace A;

// The type of AeHolder.Value (Seltator21/obj/VersionInfo.20789.0.cs); nothing else names it.
internal sealed class AE
{
}
