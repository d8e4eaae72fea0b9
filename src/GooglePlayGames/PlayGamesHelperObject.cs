/*
 * Callback shape for reporting progress on an id, answering success through a bool callback.
 */
namespace GooglePlayGames
{
    using System;
    using UnityEngine;

    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
