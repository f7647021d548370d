using System;

using TorraNor.COM.FODM;

namespace TorraNor.FODDs.vyg2FOD
{
    /// <summary>
    /// Publishes the host summary's products or prescriptions to a Voyager 2 setup card in the
    /// output folder. Placeholder until the publishing work (issue 7) writes it: the publish and
    /// export methods throw NotImplementedException, which vyg2Writer.Publish wraps.
    /// </summary>
    class ResourcesExport
    {
        private string _outputPath = "";
        private string _response = "";

        public ResourcesExport(string outputPath)
        {
            _outputPath = outputPath;
        }

        public string Response { get { return _response; } }

        public bool Publishvyg2Rxs(IfoSummary3 summary, FODM_PublishFlags flags, IfoSyncFactory syncFactory, Callback callback)
        {
            throw new NotImplementedException("ResourcesExport.Publishvyg2Rxs");
        }

        public bool Publishvyg2Resources(IfoSummary3 summary, FODM_PublishFlags flags, IfoSyncFactory syncFactory, Callback callback)
        {
            throw new NotImplementedException("ResourcesExport.Publishvyg2Resources");
        }

        public bool Export()
        {
            throw new NotImplementedException("ResourcesExport.Export");
        }
    }
}
