/*
 * Events client contract: fetches all events, or one event by id, from a chosen DataSource and
 * hands a status and the result to a callback; it also increments an event by a step count.
 */
namespace GooglePlayGames.BasicApi.Events
{
    using System;
    using System.Collections.Generic;

    public enum EventVisibility
    {
        Hidden = 1,
        Revealed = 2,
    }

    public interface IEventsClient
    {
        void FetchAllEvents(DataSource source, Action<ResponseStatus, List<IEvent>> callback);

        void FetchEvent(DataSource source, string eventId, Action<ResponseStatus, IEvent> callback);

        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
}
