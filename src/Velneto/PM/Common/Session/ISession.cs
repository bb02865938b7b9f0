/*
 * A session holds named business objects, can be continued, cancelled, ended or reset, is
 * checkpointed and restored by id, and has a Guid identity.
 */
namespace Velneto.PM.Common.Session
{
    using System;

    public interface ISession
    {
        void AddBusinessObjectData(string name, object BO);
        void CancelSession();
        void CheckpointSession(string id);
        void ContinueSession();
        void EndSession();
        object GetBusinessObject(string name);
        void ResetSession();
        void RestoreSession(string id);

        Guid SessionId { get; }
    }
}
