// Stands in for the host's units engine (mpsUOMEngine, namespace TorraNor.COM.UOM): its units,
// unit objects, values and factory contract, written from part 003's callers.
namespace TorraNor.COM.UOM
{
    public enum MPS_UOM_Units
    {
        None = 0,
        Second,
        Meter,
        Centimeter,
        Decimeter,
        SquareFeet,
        Acres,
        Pound,
        PercentWMass,
        Quintal_Second_Square_Meters,
        Seed_1000thOunces_PerArea
    }

    public enum MPS_UOM_TextProperties
    {
        MPS_UOM_TP_Target = 0
    }

    public interface ImpsUOM
    {
        MPS_UOM_Units Unit { get; }
    }

    /// <summary>A value held in a unit (numerator over denominator, None for a plain unit).</summary>
    public interface ImpsUOMValue
    {
        double Value { get; set; }
        MPS_UOM_Units Unit { get; }
        /// <summary>Converts dValue, given in eNum/eDen, into this value's own unit.</summary>
        void LoadValue(double dValue, MPS_UOM_Units eNum, MPS_UOM_Units eDen);
    }

    public interface ImpsUOMFactory
    {
        MPS_UOM_Units FindUnitByText(string sText, MPS_UOM_TextProperties eProperty);
        MPS_UOM_Units GetNumerator(MPS_UOM_Units eUnit);
        ImpsUOM GetUOM2(MPS_UOM_Units eUnit);
        double Convert(double dValue, ImpsUOM oSrc, ImpsUOM oDst);
        ImpsUOMValue GetUOMValue(MPS_UOM_Units eNum, MPS_UOM_Units eDen);
    }
}
