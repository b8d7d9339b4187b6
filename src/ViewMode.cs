namespace Dispensaries
{
    /// <summary>
    /// Chooses which dispensary list the controller shows and exports.
    /// </summary>
    enum ViewMode
    {
        NewOnly,
        Today,
        AllTime
    }
}
