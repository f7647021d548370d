namespace TorraNor.Utilities.Web {

    /// <summary>
    /// Posting modes for Post operations
    /// </summary>
    public enum PostMode { URLEncoded = 1, MultiPartForm = 2, XML = 4 }

}
