// Stands in for the host's units engine, the factory the plug-in creates by ProgID
// "mpsUOMEngine.mpsUOMFactory"; written from part 003's callers. Units convert by their factor to
// the SI unit of their kind; converting between kinds throws.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace TorraNor.COM.UOM
{
    [ProgId("mpsUOMEngine.mpsUOMFactory"), ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class mpsUOMFactory : ImpsUOMFactory
    {
        private class UnitInfo
        {
            public string Text;
            public string Kind;
            public double Factor;

            public UnitInfo(string text, string kind, double factor)
            {
                Text = text;
                Kind = kind;
                Factor = factor;
            }
        }

        private const double SquareMetresPerAcre = 4046.8564224;

        private static readonly Dictionary<MPS_UOM_Units, UnitInfo> _units = new Dictionary<MPS_UOM_Units, UnitInfo>
        {
            { MPS_UOM_Units.None, new UnitInfo("", "", 1.0) },
            { MPS_UOM_Units.Second, new UnitInfo("s", "time", 1.0) },
            { MPS_UOM_Units.Meter, new UnitInfo("m", "length", 1.0) },
            { MPS_UOM_Units.Centimeter, new UnitInfo("cm", "length", 0.01) },
            { MPS_UOM_Units.Decimeter, new UnitInfo("dm", "length", 0.1) },
            { MPS_UOM_Units.SquareFeet, new UnitInfo("ft2", "area", 0.09290304) },
            { MPS_UOM_Units.Acres, new UnitInfo("ac", "area", SquareMetresPerAcre) },
            { MPS_UOM_Units.Pound, new UnitInfo("lb", "mass", 0.45359237) },
            { MPS_UOM_Units.PercentWMass, new UnitInfo("%", "ratio", 0.01) },
            // Taken as a mass in quintals (100 kg), the numerator of the grain-flow value it heads.
            { MPS_UOM_Units.Quintal_Second_Square_Meters, new UnitInfo("q", "mass", 100.0) },
            // Thousandths of an ounce of seed per acre, in kg per square metre.
            { MPS_UOM_Units.Seed_1000thOunces_PerArea, new UnitInfo("oz/1000/ac", "mass/area", 0.028349523125 / 1000 / SquareMetresPerAcre) }
        };

        internal static double Factor(MPS_UOM_Units num, MPS_UOM_Units den)
        {
            return _units[num].Factor / _units[den].Factor;
        }

        internal static string Kind(MPS_UOM_Units num, MPS_UOM_Units den)
        {
            return _units[num].Kind + "/" + _units[den].Kind;
        }

        internal static double Convert(double value, MPS_UOM_Units srcNum, MPS_UOM_Units srcDen, MPS_UOM_Units dstNum, MPS_UOM_Units dstDen)
        {
            if (Kind(srcNum, srcDen) != Kind(dstNum, dstDen))
                throw new ArgumentException("Cannot convert " + srcNum + "/" + srcDen + " to " + dstNum + "/" + dstDen);
            return value * Factor(srcNum, srcDen) / Factor(dstNum, dstDen);
        }

        /// <summary>Matches the unit's short text or its name, case ignored; None when neither matches.</summary>
        public MPS_UOM_Units FindUnitByText(string sText, MPS_UOM_TextProperties eProperty)
        {
            foreach (KeyValuePair<MPS_UOM_Units, UnitInfo> u in _units)
            {
                if (string.Equals(u.Value.Text, sText, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(u.Key.ToString(), sText, StringComparison.OrdinalIgnoreCase))
                    return u.Key;
            }
            return MPS_UOM_Units.None;
        }

        /// <summary>Each unit here is held as one unit, so it is its own numerator.</summary>
        public MPS_UOM_Units GetNumerator(MPS_UOM_Units eUnit)
        {
            return eUnit;
        }

        public ImpsUOM GetUOM2(MPS_UOM_Units eUnit)
        {
            return new mpsUOM(eUnit);
        }

        public double Convert(double dValue, ImpsUOM oSrc, ImpsUOM oDst)
        {
            return Convert(dValue, oSrc.Unit, MPS_UOM_Units.None, oDst.Unit, MPS_UOM_Units.None);
        }

        public ImpsUOMValue GetUOMValue(MPS_UOM_Units eNum, MPS_UOM_Units eDen)
        {
            return new mpsUOMValue(eNum, eDen);
        }
    }

    public class mpsUOM : ImpsUOM
    {
        public mpsUOM(MPS_UOM_Units unit)
        {
            Unit = unit;
        }

        public MPS_UOM_Units Unit { get; private set; }
    }

    public class mpsUOMValue : ImpsUOMValue
    {
        public mpsUOMValue(MPS_UOM_Units num, MPS_UOM_Units den)
        {
            Unit = num;
            DenominatorUnit = den;
        }

        public double Value { get; set; }
        public MPS_UOM_Units Unit { get; private set; }
        public MPS_UOM_Units DenominatorUnit { get; private set; }

        public void LoadValue(double dValue, MPS_UOM_Units eNum, MPS_UOM_Units eDen)
        {
            Value = mpsUOMFactory.Convert(dValue, eNum, eDen, Unit, DenominatorUnit);
        }
    }
}
