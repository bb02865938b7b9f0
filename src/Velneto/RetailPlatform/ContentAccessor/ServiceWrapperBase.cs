/*
 * Decides, after each failed try of a service call, whether to return so the caller retries or to
 * throw.
 */
using System;

namespace Velneto.RetailPlatform.ContentAccessor {
  internal class ServiceWrapperBase {
    internal virtual int MaxRetries {
      get {
        return Config.Cfg.GetInt("ContentAccessor", "CommunicationFailureRetries", 3); // default to 3
      }
    }

    internal virtual void HandleException(Exception ex, int tryNumber, string callDescription) {
      ContentAccessorError err = ContentAccessorHelpers.AnalyzeException(ex, callDescription);
      // With the default of 3, this returns on tries 1 to 3 and lets try 4 fall through to throw.
      if (err == ContentAccessorError.COMMUNICATION_FAILURE && tryNumber < 1 + MaxRetries) {
        return; // retry
      }

      if (ex is ContentAccessorException) {
        throw ex;
      }

      throw new ContentAccessorException(err, "Exception in " + callDescription);
    }
  }
}
