namespace Velneto.PM.GUIComponents
{
    class TileLayoutArranger
    {
        public enum ArrangementMethod
        {
            InRows,
            InColumns
        }

        public class GridPosition
        {
            public int col;
            public int row;
        }

        public void Init(int itemCount, int colsPerPage, int rowsPerPage)
        {
            itemCount_ = itemCount;
            colsPerPage_ = colsPerPage;
            rowsPerPage_ = rowsPerPage;

            itemCountPerPage_ = colsPerPage_ * rowsPerPage_;
            pageCount_ = (itemCount + itemCountPerPage_ - 1) / itemCountPerPage_;   // rounding up, a partly filled last page counts as a page
        }

        public GridPosition GetItemPosition(int itemIndex)
        {
            int pageIndex = itemIndex / itemCountPerPage_;
            int itemIndexInPage = itemIndex % itemCountPerPage_;    // this index goes from 0 to N of the page

            bool isFullPage = pageIndex < (pageCount_ - 1) || (pageIndex == (pageCount_ - 1) && itemCount_ % itemCountPerPage_ == 0);

            // position will be in terms of column, row
            GridPosition pos = new GridPosition();

            switch (tileArrangementMethod_)
            {
                case ArrangementMethod.InRows:

                    // basic stuff... assumes 5x4 grid and 14 images... just displays them left to right top to bottom
            
                    if (isFullPage)     // a full normal page 
                    {
                        pos.col = itemIndexInPage % colsPerPage_;
                        pos.row = itemIndexInPage / colsPerPage_;
                    }
                    else                // for the last page, we may want to do something special to make sure items take more of the page
                    {
                        int modifiedColsPerPage = (itemCount_ % itemCountPerPage_ + rowsPerPage_ - 1) / rowsPerPage_;
                        pos.col = itemIndexInPage % modifiedColsPerPage;
                        pos.row = itemIndexInPage / modifiedColsPerPage;
                    }

                    break;
                case ArrangementMethod.InColumns:

                    // this  version fills order my column... in the above case col = index/4, row = index%4

                    pos.col = itemIndexInPage / rowsPerPage_;
                    pos.row = itemIndexInPage % rowsPerPage_;

                    break;
            }

            pos.col += pageIndex * colsPerPage_;    // add col offset for page position

            return pos;
        }

        public void ChangeArrangement(ArrangementMethod tileArrangementMethod)
        {
            tileArrangementMethod_ = tileArrangementMethod;
        }


        private int itemCount_; // total item count 
        private int colsPerPage_; // how many columns for this page layout (like 5)
        private int rowsPerPage_; // how many rows for this page layout (like 4)
        private int itemCountPerPage_;  // cols * rows

        private int pageCount_;     // based on total, and items per page

        private ArrangementMethod tileArrangementMethod_;
    }
}
