/*
 * Wraps a required IHoleDescriptor as an IHole and exposes it through a property that only the
 * constructor assigns.
 */
using System;
using Roi = Velneto.RetailPlatform.Imaging.Common.Roi;
using IHoleDescriptor = Velneto.RetailPlatform.Imaging.ImageObjects.IHoleDescriptor;

namespace Velneto.RetailPlatform.GreetingCard
{
    public class Hole : IHole
    {
        public Hole( IHoleDescriptor holeDescriptor )
        {
            // Rejecting null here keeps HoleDescriptor non-null for every constructed Hole.
            if ( null == holeDescriptor )
                throw new ArgumentNullException( "holeDescriptor" );

            HoleDescriptor = holeDescriptor;
        }

        public IHoleDescriptor HoleDescriptor { get; private set; }
    }
}
