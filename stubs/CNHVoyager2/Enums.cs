// Stands in for the Voyager 2 card SDK (CNHVoyager2): the enums that part 003 names, written from
// its callers. The sources use two spellings (cnhV2... in Channel/XRef, CNHV2... in vyg2File and the
// reader); where both name the same value, both are declared with that value.
namespace CNHVoyager2
{
    public enum CNHV2OperationType
    {
        CNHV2_OpType_Spreading = 1,
        CNHV2_OpType_DryFertilizer = 2,
        CNHV2_OpType_LiquidFertilizer = 3,
        CNHV2_OpType_Planting = 4,
        CNHV2_OpType_Harvesting = 5,
        CNHV2_OpType_Tillage = 6,
        CNHV2_OpType_SeedTreatment = 7,
        CNHV2_OpType_Spraying = 8
    }

    public enum CNHV2DatasetType
    {
        CNHV2DatasetTypeAsAppliedData = 0,
        CNHV2DatasetTypeHarvestData = 1
    }

    public enum CNHV2PropertyType
    {
        cnhV2PropGPSAntInline = 1,
        cnhV2PropGPSAntLateral = 2,
        cnhV2PropGPSAntElev = 3,
        cnhV2PropProductIdName = 4
    }

    public enum CNHV2AttributeType
    {
        cnhV2AttrApplicationRate = 1,
        CNHV2AttributeTypeH_GrainFlow = 2,
        CNHV2AttributeTypeH_Moisture = 3
    }

    public enum CNHV2WorkStatusType
    {
        cnhV2WorkStatusNotWorking = 0,
        cnhV2WorkStatusWorking = 1,
        CNHV2WorkStatusTypeWorking = 1
    }

    public enum CNHV2GPSFixStatus
    {
        CNHV2GPSFixStatusInvalid = 0,
        CNHV2GPSFixStatusValid = 1
    }

    public enum CNHV2SectionStatus
    {
        cnhV2SectionOff = 0,
        cnhV2SectionOn = 1
    }

    public enum CNHV2ProductForm
    {
        CNHV2ProductFormOther = 0,
        CNHV2ProductFormSeed = 1
    }
}
