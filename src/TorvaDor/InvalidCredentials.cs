namespace TorvaDor
{
   /// <summary>
   /// Credentials of a call whose authorization names neither a trusted application nor a known auth token.
   /// </summary>
   public class InvalidCredentials : CumulusCredentials, ICumulusCredentials
   {
      public override bool AreValidForUser(string userId)
      {
         return false;
      }
   }
}
