using System;
using System.Collections.Generic;
using System.Linq;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Imaging.ImageObjects;

namespace Velneto.RetailPlatform.PhotoBook
{
    public class DistributeInputsBase
    {
        protected List<List<IProductCompoundInput>> DistributeInputsEvenlyOverNPages(List<IProductCompoundInput> inputs, int numberOfPages, bool bRandom)
        {
            List<List<IProductCompoundInput>> result = new List<List<IProductCompoundInput>>();
            if ( inputs == null || inputs.Count == 0 )
                return result;

            int numOfInputs = inputs.Count;

            int remainder = numOfInputs % numberOfPages;
            int suggestedMaxInputsPerPage = numOfInputs / numberOfPages;
            int maxNumberOfInputsPerPage = ( remainder > 0 ) ? suggestedMaxInputsPerPage + 1 : suggestedMaxInputsPerPage;

            if ( !bRandom )
            {
                result.Add( new List<IProductCompoundInput>() );
                foreach ( var input in inputs )
                {
                    if ( ( ( result.Count <= remainder ) && ( result[result.Count - 1].Count >= maxNumberOfInputsPerPage ) ) ||
                        ( ( result.Count > remainder ) && ( result[result.Count - 1].Count >= suggestedMaxInputsPerPage ) ) )		// next page
                        result.Add( new List<IProductCompoundInput>() );

                    result[result.Count() - 1].Add( input );
                }
            }
            else
            {
                // setup enough output buckets 
                int[] bucketCapacities = new int[numberOfPages];
                for ( int len = 0; len < numberOfPages; len++ )
                {
                    result.Add( new List<IProductCompoundInput>() );
                    bucketCapacities[len] = suggestedMaxInputsPerPage;
                }

                // We need to topup certain buckets to give extra space they were not 
                // allowed for.

                bool bSpecifySeed = Cfg.GetBool( "PhotoBook", "SpecifyDistributorRandomSeed" );
                int specifiedSeed = Cfg.GetInt( "PhotoBook", "DistributorRandomSeed" );
                Random SRandom = null;
                if ( bSpecifySeed )
                    SRandom = new Random( specifiedSeed );
                else
                    SRandom = new Random();

                for ( int t = 0; t < remainder; t++ )
                {
                    int rndIndex = 0;
                    do
                    {
                        rndIndex = SRandom.Next( 0, numberOfPages );
                    } while ( bucketCapacities[rndIndex] > suggestedMaxInputsPerPage );

                    // incr this bucket
                    bucketCapacities[rndIndex] += 1;
                }

                // now we have our buckets - distribute the images accordingly
                int currentProcessedBucket = 0;
                foreach ( var input in inputs )
                {
                    // scan for a free bucket
                    bool bFree = false;
                    for ( int freebucketIdx = currentProcessedBucket; freebucketIdx < numberOfPages; freebucketIdx++ )
                    {
                        if ( bucketCapacities[freebucketIdx] > 0 )
                        {
                            currentProcessedBucket = freebucketIdx;
                            bFree = true;
                            break;
                        }
                    }

                    if ( bFree )
                    {
                        result[currentProcessedBucket].Add( input );
                        bucketCapacities[currentProcessedBucket] -= 1;
                    }
                }
            }

            return result;
        }
    }

    // Case: Balance Between Ideal And Maximum
    public class DistributeInputs2 : DistributeInputsBase, IDistributeInputsAcrossPages
    {
        public List<List<IProductCompoundInput>> DoWork( int maxNumberOfInputsAllowedPerPage, int? idealNumberOfInputsPerPage, int suggestedMinNumPages, int suggestedMaxNumPages, List<IProductCompoundInput> inputs)
        {
            if ( suggestedMinNumPages < 1 )
                suggestedMinNumPages = 1;

            if ( suggestedMaxNumPages < 1 )
                suggestedMaxNumPages = 1;

            if ( suggestedMinNumPages > suggestedMaxNumPages )
                throw new ArgumentException( string.Format( "suggestedMinNumPages ({0}) cannot be greater than suggestedMaxNumPages ({1})",
                    suggestedMinNumPages, suggestedMaxNumPages ), "suggestedMinNumPages" );

            // if the user didn't specify the IdealNumberOfInputsPerPage
            // or if it's not set up correctly (set up to be 0 or negative)
            // or if it's larger than MaxInputsPerPage
            // Then overwrite it with a proper value
            if ( ( idealNumberOfInputsPerPage == null ) || ( idealNumberOfInputsPerPage < 1 ) )
                idealNumberOfInputsPerPage = 1;
            else
                idealNumberOfInputsPerPage = Math.Min( idealNumberOfInputsPerPage.Value, maxNumberOfInputsAllowedPerPage );

            // IDEALMAX
            // algorithm
            //   Theoretically, allocate images to pages according to IdealMaxNumber, unless that would 
            //   cause the number of pages to go outside the suggest min and max range, in which case the page count should be forced 
            //   to remain within the min/max.
            //
            //   This will cause the algorithm to swing between a single image per page and a max number of images per page,
            //   depending on the input count.
            //   (That is, if idealNumber is 10 and max image is 30, there will be a bunch of 10's and then a jump to 30)
            //
            //   Finally, if MinNumPages is low and there are LOTS of images, this can create pages that are overfull.
            //   Should dynamically adjust number of sheets at this point to avoid this.
            //   Additional algorithms beyond this may want to use IdealNumber in a different way.

            if ( maxNumberOfInputsAllowedPerPage > 0 && inputs != null && inputs.Count() > 0 )
            {
                int inputCount = inputs.Count();

                #region Theoretical Distribution
                int remainder1 = 0;
                int numPages = Math.DivRem( inputCount, idealNumberOfInputsPerPage.GetValueOrDefault(), out remainder1 );
                if ( remainder1 > 0 )
                    numPages++;
                #endregion Theoretical Distribution

                #region Forced Distribution
                if ( numPages > suggestedMaxNumPages )
                {
                    //
                    // THEN RESET THE NUMBER OF PAGES TO THE MAXIMUM ALLOWED
                    //
                    numPages = suggestedMaxNumPages;

                    int remainder2 = 0;
                    int actualMaxInputsPerPageForGivenNumberOfPages = Math.DivRem( inputCount, numPages, out remainder2 );
                    if ( remainder2 > 0 )
                        actualMaxInputsPerPageForGivenNumberOfPages++;

                    if ( actualMaxInputsPerPageForGivenNumberOfPages > maxNumberOfInputsAllowedPerPage )
                    {
                        // STILL TOO MANY INPUTS.
                        // DETERMINE THE NUMBER OF PAGES THAT MAX INPUTS WILL HELP ALLOCATE
                        int maxInputsPerMaxNumberOfPages = suggestedMaxNumPages * maxNumberOfInputsAllowedPerPage;
                        int leftOver = inputCount - maxInputsPerMaxNumberOfPages;
                        int remainder3 = 0;
                        int numberOfPagesToContainLeftOver = Math.DivRem( leftOver, maxNumberOfInputsAllowedPerPage, out remainder3 );
                        if ( remainder3 > 0 )
                            numberOfPagesToContainLeftOver++;

                        // ADD THE LEFT OVERS TO THE MAX PAGES :)
                        numPages += numberOfPagesToContainLeftOver;
                    }
                }
                else if ( numPages < suggestedMinNumPages )
                {
                    //
                    // THEN RESET THE NUMBER OF PAGES TO THE MIMIMUM ALLOWED
                    //
                    numPages = Math.Min( suggestedMinNumPages, inputCount );	// we still want number of pages to be less one input f/p or else we'll have blank pages
                }
                #endregion Forced Distribution

                return DistributeInputsEvenlyOverNPages( inputs, numPages, true );
            }

            return new List<List<IProductCompoundInput>>();
        }
    }

    // DISTRIBUTE-EVENLY
    public class DistributeInputsEvenly : DistributeInputsBase, IDistributeInputsAcrossPages
    {
        static int ConfiguredNumberOfInputsPerPage
        {
            get
            {
                int value = Cfg.GetInt( "PhotoBook\\DistributeInputsEvenly", "NumberOfInputsPerPage" );
                return value;
            }
        }

        public List<List<IProductCompoundInput>> DoWork(int maxNumberOfInputsAllowedPerPage,
            int? idealNumberOfInputsPerPage, int suggestedMinNumPages, int suggestedMaxNumPages, List<IProductCompoundInput> inputs)
        {
            int numberOfInputsPerPage = maxNumberOfInputsAllowedPerPage;
            if ( Cfg.ValueExists( "PhotoBook\\DistributeInputsEvenly", "NumberOfInputsPerPage" ) )
                numberOfInputsPerPage = Math.Min( maxNumberOfInputsAllowedPerPage, ConfiguredNumberOfInputsPerPage );

            if ( numberOfInputsPerPage > 0 && inputs != null && inputs.Count() > 0 )
            {
                int inputCount = inputs.Count();
                int remainder4 = 0;
                int numPages = Math.DivRem(inputCount, numberOfInputsPerPage, out remainder4);
                if ( remainder4 > 0 )
                    numPages++;

                return DistributeInputsEvenlyOverNPages(inputs, numPages, false);
            }
            return new List<List<IProductCompoundInput>>();
        }
    }
}
