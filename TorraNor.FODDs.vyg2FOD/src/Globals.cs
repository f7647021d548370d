/*
 * Keeps one shared instance, built when the type is first used, that owns a COM unit-of-measure
 * factory and a crop table. It also offers helpers: unit conversion by unit text, the assembly
 * version, a time-based id and a control-character scrub. Every unit helper goes through that
 * factory.
 */
using System;
using System.Text;
using CNHVoyager2;
using TorraNor.COM.UOM;
using System.Reflection;


namespace TorraNor.FODDs.vyg2FOD
{
    class Globals
    {
        private static readonly Globals _globals = new Globals();
        
        private ImpsUOMFactory _UOM = null;
        private Crops _crops = null;

        private Globals()
        {
            // The 'as' cast leaves _UOM null if the created object does not implement
            // ImpsUOMFactory, and later UOM calls would then throw.
            _UOM = CreateObject("mpsUOMEngine.mpsUOMFactory") as ImpsUOMFactory;
            _crops = new Crops();
        }

        public static Globals Instance
        {
            get
            {
                return _globals;
            }
        }

        public ImpsUOMFactory UOM
        {
            get
            {
                return _UOM;
            }
        }

        public Crops Crops
        {
            get
            {
                return _crops;
            }
        }

        public object CreateObject(string ProgID)
        {
            return Microsoft.VisualBasic.Interaction.CreateObject(ProgID);
        }

        /// <summary>
        /// Resolves the destination unit, then the source unit, the same way (find by text, take
        /// the numerator, wrap with GetUOM2). It converts the decimal as a double, so very precise
        /// decimals are rounded.
        /// </summary>
        public double ConvertQuantity(decimal quantity, string srcUnit, string dstUnit)
        {
            MPS_UOM_Units units = UOM.FindUnitByText(dstUnit, MPS_UOM_TextProperties.MPS_UOM_TP_Target);
            units = UOM.GetNumerator(units);
            ImpsUOM dstUOM = UOM.GetUOM2(units);
            units = UOM.FindUnitByText(srcUnit, MPS_UOM_TextProperties.MPS_UOM_TP_Target);
            units = UOM.GetNumerator(units);
            ImpsUOM srcUOM = UOM.GetUOM2(units);
            return UOM.Convert((double)quantity, srcUOM, dstUOM);
        }

        public string Version()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        public string GenerateSUID()
        {
            DateTime dt1970 = new DateTime(1970, 1, 1, 0, 0, 0);
            DateTime current = DateTime.UtcNow;
            // Whole milliseconds since 1970 in UTC.
            Double result = (current - dt1970).Ticks / TimeSpan.TicksPerMillisecond;

            // Wraps ids above 2^40 − 1 by repeated subtraction so they stay within 40 bits; e.g.
            // 2^40 + 5 becomes 6.
            while (result > Math.Pow(2, 40) - 1)
            {
                result -= Math.Pow(2, 40) - 1;
            }
            return result.ToString();
        }

        public static string ReplaceBadCharacters(string source)
        {
            char[] chars = source.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Only codes 0 to 31 become underscores; a null source throws
                // NullReferenceException.
                if (chars[i] < 32)
                    chars[i] = '_';
            }
            return new string(chars);
        }
    }
}
