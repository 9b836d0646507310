/// <summary>
/// The kind of a mask part; each value is one zone of the mask.
/// </summary>
public enum ItemType
{
    Goz,   // ustBolge
    Burun, // ortaBolge
    Agiz   // altBolge
}
