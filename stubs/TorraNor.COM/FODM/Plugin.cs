// Stands in for the host program's plug-in contract (FODM): the interfaces a plug-in implements
// (readers, file entries, publisher, descriptions, progress callback), written from part 003's
// implementers and callers.
using System.Collections;
using TorraNor.COM.UOM;

namespace TorraNor.COM.FODM
{
    public interface IfoCallBack
    {
        void StartProgress(FODM_ProgressTypes eType, double dMin, double dMax);
        bool Progress(double dValue);
        void EndProgress();
    }

    public interface IfoFODD
    {
        bool CanAdvanced { get; }
        bool CanSelectProducts { get; }
        bool CanSetSensors { get; }
        bool CanSummarize { get; }
        bool MultiSelect { get; }
        string Context { get; set; }
        string Language { get; set; }
        string Name { get; }
        string SyncName { get; }
        string Version { get; }
        bool LoadDeviceProperties(IfoDeviceLoader loader);
        bool ReadFiles(IfoSummaryLoader sl, IfoFiles files, IfoCallBack callBack);
        bool ShowAdvanced();
        bool ShowSummary();
        bool ValidateFolder(IfoDeviceLoader oDeviceLoader, string sFolder, IfoCallBack oCallBack);
    }

    public interface IfoFile
    {
        bool Cartesian { get; }
        string Extension { get; }
        string Folder { get; }
        string FullPath { get; }
        string Key { get; }
        string Name { get; }
        string ProjectionCode { get; }
        IfoProperties Properties { get; }
        bool Selected { get; set; }
        object Tag { get; set; }
    }

    public interface IfoSyncFactory
    {
    }

    public interface IfoSyncFODD
    {
        IfoSyncFactory SyncFactory { get; set; }
    }

    public interface IfoPublisher
    {
        IfoProperty AvailableChannels { get; }
        IfoProperty FilenameTemplate { get; }
        IfoCallBack CallBack { get; set; }
        string Context { get; set; }
        ImpsUOMValue GridSize { get; }
        string Language { get; set; }
        string Name { get; }
        string Version { get; }
        string ResultXML { get; }
        string OutputPath { get; set; }
        IfoProperties Properties { get; }
        string BuildRxFilename(IfoSummary3 oSummary, string sDomainKey, string sTaskKey, FODM_RxTypes eRxType, string sResourceKey);
        bool PreviewRxs(IfoSummary3 oSummary, FODM_PublishFlags eFlags);
        bool Publish(IfoSummary3 oSummary, FODM_PublishMasks eMask, FODM_PublishFlags eFlags);
        bool PublishResources(IfoSummary3 oResources, FODM_PublishFlags eFlags);
        bool PublishRxs(IfoSummary3 oSummary, FODM_PublishFlags eFlags);
        bool ValidateRxFilename(string sFileName);
    }

    public interface IfoFODDDescription
    {
        string Key { get; set; }
        string Name { get; set; }
        string Description { get; set; }
        string ProgID { get; set; }
        string Context { get; set; }
        FODM_DataFilters DataFilter { get; set; }
        bool CanConfigure { get; set; }
        object IsFODD { get; set; }
        object IsPublisher { get; set; }
    }

    public interface IfoFODDDescription2 : IfoFODDDescription
    {
    }

    /// <summary>The plug-in's entry object. A string key matches a description's Key; any other key is a 0-based index.</summary>
    public interface IfoFODDDescriptions : IEnumerable
    {
        IfoFODDDescription this[object vKey] { get; }
        int Count { get; }
        string ProgID { get; set; }
        string Version { get; }
        string Name { get; set; }
        string Description { get; set; }
        string Language { get; set; }
        bool CanAbout { get; set; }
        bool CanConfigure { get; set; }
        object IsInitialized { get; set; }
        bool About();
        bool Configure(string sKey);
        bool Initialize();
        IfoPublisher InstantiatePublisher(object vKey);
        IfoFODD InstantiateFODD(object vKey);
    }

    public interface IfoFODDDescriptions2 : IfoFODDDescriptions
    {
        new IfoFODDDescription2 this[object vKey] { get; }
    }
}
