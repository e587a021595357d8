// Stand-in for the AWS Mobile SDK's Cognito Sync: only the sync event types the game's handlers take.
// The game names them SyncManager.SyncSuccessEventArgs with `using Amazon.CognitoSync.SyncManager;` (Unity's old
// compiler took that path through the namespace); for today's compiler they are nested in a SyncManager class there.
using System;

namespace Amazon.CognitoSync.SyncManager
{
    public static class SyncManager
    {
        public class SyncSuccessEventArgs : EventArgs
        {
        }

        public class SyncFailureEventArgs : EventArgs
        {
            public SyncFailureEventArgs(Exception exception)
            {
                Exception = exception;
            }

            public Exception Exception { get; private set; }
        }

        public class SyncConflict
        {
        }
    }
}
