namespace Velneto.DPS.LabelPrinter
{
   using Velneto.RetailPlatform.Media;
   using Velneto.RetailPlatform.Instrumentation;
   
   public class RefBundle : IRefBundle
   {
      public IMediaSupport Ims { get; set; }                   // the media singleton  
      public DPS900LabelMakerHelper Lmh { get; set; }         // the LP lib utils singleton
      public TraceLog Tlog { get; set; }   // the SOS tlog log for events
      public int MaxTrackWidth { get; set; }                   // width of the label side by side maximum of 3
      public int MaxTrackItems { get; set; }                   // Tracks items for array visability
      public bool BundleItems { get; set; }                    // booolean seting for multiphotos per card/label (future)
      public bool PriceingOn { get; set; }               
   }
}
