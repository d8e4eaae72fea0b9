/*
 * Slot-based app state contract: load a slot or overwrite its bytes, reporting through a listener.
 */
namespace GooglePlayGames.Native
{
    using GooglePlayGames.BasicApi;

    internal interface AppStateClient {
        void LoadState(int slot, OnStateLoadedListener listener);
        void UpdateState(int slot, byte[] data, OnStateLoadedListener listener);
    }
}
