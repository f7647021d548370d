using System;

using CNHVoyager2;
using TorraNor.COM.FODM;
using TorraNor.COM.UOM;

namespace TorraNor.FODDs.vyg2FOD
{
    /// <summary>
    /// Builds the host summary objects that the readers load into (domains, machines, products).
    /// </summary>
    static class Factory
    {
        /// <summary>Finds or creates the grower/farm/field domain in the summary.</summary>
        public static IfoDomain GetDomain(IfoSummaryLoader3 sl, Grower grower, ICNHV2Farm farm, ICNHV2Field field)
        {
            IfoDomain gd = sl.GetDomain(grower.SUID, grower.Name, null);
            IfoDomain fd = sl.GetDomain(grower.SUID + "/" + farm.Name, farm.Name, gd);
            return sl.GetDomain(grower.SUID + "/" + farm.Name + "/" + field.Name, field.Name, fd);
        }

        /// <summary>
        /// Finds or creates the combine: one hopper, and the sensors whose uses come out as
        /// VYG2Combine/GrainFlow (mass flow) and VYG2Combine/GrainMoisture (percent of wet mass).
        /// </summary>
        public static IfoMachine GetHarvester(IfoSummaryLoader3 sl)
        {
            IfoMachine mc = sl.Summary.Machines["VYG2Combine"];
            if (mc == null)
            {
                mc = sl.AddMachine("VYG2Combine", "Voyager 2 Combine");
                mc.AddContainer("Hopper", "Grain Hopper", null);
                mc.AddSensor("GrainFlow", "Grain Flow", MPS_UOM_Units.Quintal_Second_Square_Meters, MPS_UOM_Units.Second, null);
                mc.AddSensor("GrainMoisture", "Grain Moisture", MPS_UOM_Units.PercentWMass, MPS_UOM_Units.None, null);
            }
            return mc;
        }

        /// <summary>Finds or creates the grain product of the crop, applied in pounds.</summary>
        public static IfoProduct GetGrain(IfoSummaryLoader3 sl, Crop crop)
        {
            string key = "VYG2Crop" + crop.CropID.ToString();
            return sl.Summary.Products[key] ?? sl.AddProduct(key, crop.Name, "", Globals.Instance.UOM.GetUOM2(MPS_UOM_Units.Pound));
        }

        /// <summary>
        /// Builds the task's machine: one container per channel, and one component and one rate
        /// sensor per section and subsection of the channel's first sample (1-based indices). The
        /// maximum width is the widest sample width of the datasets.
        /// </summary>
        public static IfoMachine GetMachine(IfoSummaryLoader3 sl, ChannelSet channelSet)
        {
            IfoMachine mc = sl.AddMachine("VYG2Machine" + channelSet.Task.SUID, channelSet.Task.OperationName);
            double width = 0;
            for (int i = 1; i <= channelSet.Count; i++)
            {
                Channel ch = channelSet[i - 1];
                mc.AddContainer("Tank" + i, "Tank " + i, new XRef(ch));
                foreach (ICNHV2DatasetSample s in ch.DataSet.DatasetSampleCollection)
                    width = Math.Max(width, s.Width);
                if (ch.DataSet.DatasetSampleCollection.Count == 0)
                    continue;
                ICNHV2DatasetSample first = ch.DataSet.DatasetSampleCollection[1];
                for (int j = 1; j <= first.SampleSectionCollection.Count; j++)
                {
                    AddSection(mc, i + "." + j, new XRef(ch, j));
                    for (int k = 1; k <= first.SampleSectionCollection[j].SampleSubSectionCollection.Count; k++)
                        AddSection(mc, i + "." + j + "." + k, new XRef(ch, j, k));
                }
            }
            mc.MaxWidth.LoadValue(width, MPS_UOM_Units.Meter, MPS_UOM_Units.None);
            return mc;
        }

        static void AddSection(IfoMachine mc, string id, XRef x)
        {
            mc.AddComponent("Section" + id, "Section " + id, x);
            mc.AddSensor("Rate" + id, "Rate " + id, MPS_UOM_Units.None, MPS_UOM_Units.None, x).DefaultValue.Value = 0;
        }
    }
}
