using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Events;

namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>
    /// Client for Google Play Games Events="https://developers.google.com/games/services/android/events"
    /// </summary>
    public interface IEventsClient
    {
        /// <summary>
        /// Fetches all events. If the data is stale or doesn't exist, the callback
        /// will be invoked with a ResponseStatus of  CommonStatusCodes.NetworkError.
        /// If there are no events, you will get an empty list.
        /// </summary>
        /// <param name="source">specify where to load the data from.</param>
        /// <param name="callback">Called with the result.</param>
        void FetchAllEvents(DataSource source, System.Action<ResponseStatus, List<IEvent>> callback);

        /// <summary>
        /// Fetches the event. If the data is stale or doesn't exist, the callback
        /// will be invoked with a ResponseStatus of  CommonStatusCodes.NetworkError.
        /// if the event does not exist, the IEvent will be null.
        /// </summary>
        /// <param name="eventId">The id of the event to look up.</param>
        /// <param name="source">specify where to load the data from.</param>
        /// <param name="callback">Called with the result, which may be empty.</param>
        void FetchEvent(DataSource source, string eventId, System.Action<ResponseStatus, IEvent> callback);

        /// <summary>
        /// Increments an event according to the amount specified. 
        /// The operation is performed and synced on a background queue.
        /// An error is printed to the log if the event is not a valid.
        /// event identifier.
        /// </summary>
        /// <param name="eventId">Event to increment.</param>
        /// <param name="stepsToIncrement">Number of steps to increment.</param>
        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
}
