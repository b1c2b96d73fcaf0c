using Teigha.DatabaseServices;

namespace AlriLia
{
    /// <summary>
    /// Helpers for the Teigha database.
    /// </summary>
    public static class Aux
    {
        /// <summary>
        /// The active model space viewport of the database.
        /// </summary>
        public static ObjectId active_viewport_id(Database database)
        {
            return database.CurrentViewportTableRecordId;
        }
    }
}
