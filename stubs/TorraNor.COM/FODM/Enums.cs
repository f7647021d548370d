// Stands in for the host program's plug-in contract (FODM): its enums, written from part 003's callers.
using System;

namespace TorraNor.COM.FODM
{
    public enum FODM_ProgressTypes
    {
        ProgressType_Step = 0
    }

    public enum FODM_ColumnAlignments
    {
        ColumnAlignment_Left = 0
    }

    public enum FODM_MappableStates
    {
        MS_Mappable = 0,
        MS_DisEngaged = 1,
        MS_Problem = 2,
        MS_SmallArea = 3
    }

    public enum FODM_ProductForms
    {
        PF_Other = 0,
        PF_Seed = 1
    }

    public enum FODM_ProductTypes
    {
        PT_Other = 0
    }

    /// <summary>Combined with |, so each is its own bit.</summary>
    [Flags]
    public enum FODM_DataFilters
    {
        fdfHarvestedMass = 0x1,
        fdfHarvestedArea = 0x2,
        fdfAppliedRate = 0x4,
        fdfProduct = 0x8
    }

    /// <summary>
    /// RX lies outside the low 15 bits, so the publisher's all-resources mask 0x7FFF does not
    /// select prescriptions.
    /// </summary>
    [Flags]
    public enum FODM_PublishMasks
    {
        FODM_PUBLISHMASK_RX = 0x8000
    }

    [Flags]
    public enum FODM_PublishFlags
    {
    }

    public enum FODM_RxTypes
    {
    }
}
