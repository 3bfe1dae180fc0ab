/*
 * Walks a group of collectors over a plot map of ranges 1..RangesDeep and rows 1..RowsWide in a
 * serpentine. Each CollectorPiece holds the positions of collectors placed side by side. A step
 * moves through the piece, then shifts the group one plot in the primary direction. At the map
 * edge it starts the next band in the secondary direction and reverses the primary direction.
 * CurrentPrimaryDirection and CurrentSecondaryDirection are the state these moves share, and
 * GetStartPiece resets them. MapSize and the starting directions must be set before Start, which
 * seeks the current position by replaying from the start piece. A null piece means the pattern
 * ended.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Velviza.Frs.Database;
using Velviza.Frs.Database.Data;
using Velviza.Frs.Database.Exceptions;

namespace Velviza.FRS.Base.Navigation
{
  /// <summary>
  /// Encapsulates the logic to find a pattern that will maintain the same distance between 
  /// collectors as you navigate the plot map.  Examples of the patterns this class 
  /// produces.
  /// 
  /// 0-------   2-------   4-------   6-------   8-------  10-------
  /// 1-------   3-------   5-------   7-------   9-------  11-------
  /// </summary>
  public class SerpentinePatternNavigator : IPatternNavigator
  {
    #region Types
    /// <summary>
    /// Shared signature of MoveNextPosition and MovePreviousPosition, so MoveToPosition can choose
    /// the seek direction once and call it in a loop.
    /// </summary>
    delegate CollectorPiece MoveDelegate(CollectorPiece currentPiece);
    #endregion
    
    #region Properties
    /// <summary>
    /// Bounds for every new piece: ranges run 1..RangesDeep and rows 1..RowsWide, as the Create
    /// methods check.
    /// </summary>
    public MapSize MapSize { get; set; }

    /// <summary>
    /// Direction of the next one-plot step. Each successful secondary step flips it, and
    /// MovePreviousPosition flips it temporarily.
    /// </summary>
    public Direction CurrentPrimaryDirection { get; set; }

    /// <summary>
    /// Direction in which the next band is started once a primary step would leave the map.
    /// </summary>
    public Direction CurrentSecondaryDirection { get; set; }

    /// <summary>
    /// GetStartPiece copies this into CurrentPrimaryDirection, so every replay begins from the same
    /// state.
    /// </summary>
    public Direction StartingPrimaryDirection { get; set; }

    /// <summary>
    /// GetStartPiece copies this into CurrentSecondaryDirection; for NoteTaking it also decides
    /// whether the start piece is flipped.
    /// </summary>
    public Direction StartingSecondaryDirection { get; set; }

    /// <summary>
    /// Compared with Harvest and NoteTaking to decide start-piece flipping and where secondary
    /// pieces begin.
    /// </summary>
    public Navigator.Order CollectionOrder { get; set; }

    /// <summary>
    /// Position of the first primary collector; every MoveToPosition replay starts here.
    /// </summary>
    public PlotPosition StartPosition { get; set; }

    /// <summary>
    /// Upper bound on collectors in a piece made by a secondary step; fewer are used when the band
    /// has fewer positions left.
    /// </summary>
    public int CollectorCount { get; set; }
    #endregion

    #region Public Methods

    /// <summary>
    /// Returns the same piece while it has positions left, otherwise a new piece from a primary or
    /// secondary move.
    /// </summary>
    public CollectorPiece MoveNextPosition(CollectorPiece currentPiece)
    {
      CollectorPiece nextNavigationPiece;

      // Move to next position on the collector piece.
      if (currentPiece.MoveNext() == true)
      {
        return currentPiece;
      }

      // MoveNext left the index past the end, where CurrentCollector is null; back at index 0 the
      // primary collector is what the Create methods measure from.
      currentPiece.Reset();
      // Attempt to move on the primary direction
      // if we fail, move on the secondary direction.
      nextNavigationPiece = MovePrimaryDirection(currentPiece) 
        ?? MoveSecondaryDirection(currentPiece);

      // If we still couldn't create a piece,
      // indicate we have completed the serpentine.

      return nextNavigationPiece;
    }

    /// <summary>
    /// Backward counterpart of MoveNextPosition, reusing the forward moves with both directions
    /// reversed.
    /// </summary>
    public CollectorPiece MovePreviousPosition(CollectorPiece currentPiece)
    {
      CollectorPiece nextNavigationPiece;

      if (currentPiece.MovePrevious() == true)
      {
        return currentPiece;
      }

      // Reset current piece so all tests can be started with the current piece.
      currentPiece.Reset();
      
      // Since we are backing up the serpentine pattern we need to reverse the direction
      //History: We cannot assume that the collectors are in that direction
      currentPiece.FlipCollectors();
      // Together with FlipCollectors above, which also changes the caller's piece, reversing both
      // directions makes the forward moves step back along the path already walked.
      CurrentPrimaryDirection = FlipDirection(CurrentPrimaryDirection);
      CurrentSecondaryDirection = FlipDirection(CurrentSecondaryDirection);

      // Attempt to move on the primary direction
      // if we fail, move on the secondary direction.
      nextNavigationPiece = MovePrimaryDirection(currentPiece) 
        ?? MoveSecondaryDirection(currentPiece);

      // If we still couldn't create a piece,
      // indicate we have completed the serpentine.
      if (nextNavigationPiece != null)
      {
        // Sets the index to Count-1-0 and reverses the list, so the current position is unchanged
        // but later MovePrevious calls run through the rest. Example: [A,B,C] at index 0 becomes
        // [C,B,A] at index 2, still on A, then B.
        nextNavigationPiece.ReversePieceDirection();
      }

      // Reset the direction to the original direction.  We don't want to permanently reverse when we backup.
      CurrentPrimaryDirection = FlipDirection(CurrentPrimaryDirection);
      // Undoes the earlier flip. If a secondary step was taken it already flipped the primary
      // direction once more, so the primary direction stays reversed, as after the same band
      // change going forward.
      CurrentSecondaryDirection = FlipDirection(CurrentSecondaryDirection);

      return nextNavigationPiece;
    }

    /// <summary>
    /// Seeks forward from the start piece first, then backward.
    /// </summary>
    public CollectorPiece MoveToPosition(PlotPosition position)
    {
      return MoveToPosition(position, NavigationSequenceDirection.Forward);
    }

    /// <summary>
    /// Replays the pattern from the start piece and compares CurrentCollector with the target using
    /// the PlotPosition != operator. Returns null if neither direction reaches the target.
    /// </summary>
    public CollectorPiece MoveToPosition(PlotPosition position, NavigationSequenceDirection seekDirection)
    {
      // Itereate the serpentine pattern until we find the point we want
      CurrentPrimaryDirection = StartingPrimaryDirection;
      CollectorPiece currentPiece = GetStartPiece(CollectionOrder, CollectorCount, StartPosition);

      // The start piece already sits on the target, so no stepping is needed.
      if (currentPiece.CurrentCollector != position)
      {
        MoveDelegate moveToDirection = seekDirection == NavigationSequenceDirection.Forward ?
          (MoveDelegate)MoveNextPosition : MovePreviousPosition;

        // Stops on a match, or on null once the pattern is exhausted in this direction.
        while (currentPiece != null && currentPiece.CurrentCollector != position)
        {
          currentPiece = moveToDirection(currentPiece);
        }

        // If we hit the end or the start, we need to reverse directions to find the goal.
        if (currentPiece == null)
        {
          // A fresh start piece also resets both current directions, undoing what the first pass
          // changed before searching the other way.
          currentPiece = GetStartPiece(CollectionOrder, CollectorCount, StartPosition);
          moveToDirection = seekDirection == NavigationSequenceDirection.Forward ?
            (MoveDelegate)MovePreviousPosition : MoveNextPosition;

          while (currentPiece != null && currentPiece.CurrentCollector != position)
          {
            currentPiece = moveToDirection(currentPiece);
          }

        }
      }

      return currentPiece;
    }

    /// <summary>
    /// Start this path finder at a given position
    /// </summary>
    /// <param name="collectors">How many collectors need assignments.</param>
    /// <param name="collectionOrder">Which direction to point the collectors at the start.</param>
    /// <param name="start">The base collector position.</param>
    /// <param name="current">The current collector to use as the start of this navigator.</param>
    /// <param name="currrentPrimaryCollector">Primary collector.</param>
    public CollectorPiece Start(int collectors, Navigator.Order collectionOrder, PlotPosition start, PlotPosition current, PlotPosition currrentPrimaryCollector)
    {
      // GetStartPiece reads these on every replay, so they must be stored before seeking.
      CollectionOrder = collectionOrder;
      StartPosition = start;
      CollectorCount = collectors;

      // If a current position is present, place the collectors at that position
      CollectorPiece currentCollectorPiece = MoveToPosition(current);

      // current was not reached in either direction, so the collectors begin at the start piece.
      if (currentCollectorPiece == null)
      {
        currentCollectorPiece = GetStartPiece(collectionOrder, collectors, start);
      }

      return currentCollectorPiece;
    }

    #endregion

    #region Private Methods
    /// <summary>
    /// Returns the opposite direction; any other value throws.
    /// </summary>
    private Direction FlipDirection(Direction current)
    {
      switch (current)
      {
        case Direction.Up:
          return Direction.Down;
        case Direction.Down:
          return Direction.Up;
        case Direction.Right:
          return Direction.Left;
        case Direction.Left:
          return Direction.Right;      
        default:
          throw new ArgumentOutOfRangeException("current");
      }
    }

    /// <summary>
    /// Figure out where to place the collectors in the first place.
    /// Ignores the map bounds.
    /// </summary>
    private CollectorPiece GetStartPiece(Navigator.Order collectionOrder, int collectors, PlotPosition start)
    {
      // Restarting both current directions here is what makes MoveToPosition replays repeatable.
      CurrentPrimaryDirection = StartingPrimaryDirection;
      CurrentSecondaryDirection = StartingSecondaryDirection;

      // Every slot holds the same start position. At least one is added even when collectors is
      // below 1, which keeps CollectorPiece from rejecting an empty list.
      List<PlotPosition> positions = new List<PlotPosition>(collectors);

      positions.Add(start);
      for (int i = 1; i < collectors; i++)
      {
        positions.Add(start);
      }

      bool isFlipped = false;
      // && binds tighter than ||. The piece starts flipped for NoteTaking with a Left or Down
      // starting secondary direction, or for Harvest with a Down or Right primary direction.
      if (StartingSecondaryDirection.Equals(Direction.Left) && collectionOrder.Equals(Navigator.Order.NoteTaking) || CurrentPrimaryDirection.Equals(Direction.Down) && collectionOrder.Equals(Navigator.Order.Harvest) || CurrentPrimaryDirection.Equals(Direction.Right) && collectionOrder.Equals(Navigator.Order.Harvest) || (StartingSecondaryDirection.Equals(Direction.Down) && collectionOrder.Equals(Navigator.Order.NoteTaking)))
        {
          isFlipped = true;
        }

      CollectorPiece collectorPieceStart = new CollectorPiece(positions, isFlipped);

      // Increment 0 keeps the primary collector on start and lays the others out from it. Example:
      // start range 3 row 5, three collectors, Up, not flipped, RowsWide 6 gives (3,5) and (3,6);
      // row 7 is dropped.
      switch (StartingPrimaryDirection)
      {
          
        case Direction.Up:
          return CreateNavigationPiecePrimaryDirectionUp(collectorPieceStart, 0);
        case Direction.Down:
          return CreateNavigationPiecePrimaryDirectionDown(collectorPieceStart, 0);
        case Direction.Right:
          return CreateNavigationPiecePrimaryDirectionRight(collectorPieceStart, 0);
        case Direction.Left:
          return CreateNavigationPiecePrimaryDirectionLeft(collectorPieceStart, 0);
        default:
          throw new NavigationException(FrsBase.GetResourceString("UnknownNavigationDirectionError"));
      }
    }

    /// <summary>
    /// Shifts the group one plot along CurrentPrimaryDirection; a non-null piece gets the Forward
    /// sound.
    /// </summary>
    private CollectorPiece MovePrimaryDirection(CollectorPiece currentPiece)
    {
      CollectorPiece createCollectorPiece;

      switch (CurrentPrimaryDirection)
      {
        case Direction.Up:
          createCollectorPiece = CreateNavigationPiecePrimaryDirectionUp(currentPiece, 1);
          break;
        case Direction.Down:
          createCollectorPiece = CreateNavigationPiecePrimaryDirectionDown(currentPiece, 1);
          break;
        case Direction.Right:
          createCollectorPiece = CreateNavigationPiecePrimaryDirectionRight(currentPiece, 1);
          break;
        case Direction.Left:
          createCollectorPiece = CreateNavigationPiecePrimaryDirectionLeft(currentPiece, 1);
          break;
        default:
          throw new NavigationException(FrsBase.GetResourceString("UnknownNavigationDirectionError"));
      }

      if (createCollectorPiece != null)
      {
        createCollectorPiece.CurrentCollectorSound = NavSounds.Sound.Forward;
      }
      return createCollectorPiece;
    }

    /// <summary>
    /// Returns null when the primary collector would pass RangesDeep. Otherwise the rest line up in
    /// the same range, in lower rows when flipped and higher rows otherwise. Rows off the map are
    /// skipped, so pieces near a side edge hold fewer collectors.
    /// </summary>
    private CollectorPiece CreateNavigationPiecePrimaryDirectionUp(CollectorPiece currentPiece, int plotIncrement)
    {
      if (currentPiece.CurrentCollector.Range + plotIncrement > MapSize.RangesDeep)
      {
        return null;
      }

      List<PlotPosition> positions = new List<PlotPosition>(currentPiece.NumberOfCollecters);

      PlotPosition primaryCollectorPosition = new PlotPosition(currentPiece.CurrentCollector.Range + plotIncrement,
                                                               currentPiece.CurrentCollector.Row);
      positions.Add(primaryCollectorPosition);

      for (int i = 1; i < currentPiece.NumberOfCollecters; i++)
      {
        int newRow;
        if (currentPiece.IsFlipped)
        {
          newRow = primaryCollectorPosition.Row - i;
          if (newRow >= 1)
          {
            PlotPosition newPlotPosition = new PlotPosition(primaryCollectorPosition.Range, newRow);
            positions.Add(newPlotPosition);
          }
        }
        else
        {
          newRow = primaryCollectorPosition.Row + i;
          if (newRow <= MapSize.RowsWide)
          {
            PlotPosition newPlotPosition = new PlotPosition(primaryCollectorPosition.Range, newRow);
            positions.Add(newPlotPosition);
          }
        }
      }

      return new CollectorPiece(positions, currentPiece.IsFlipped);
    }

    /// <summary>
    /// Mirror of the Up case, with ranges counting down to 1.
    /// </summary>
    private CollectorPiece CreateNavigationPiecePrimaryDirectionDown(CollectorPiece currentPiece, int plotIncrement)
    {
      if (currentPiece.CurrentCollector.Range - plotIncrement < 1)
      {
        return null;
      }

      List<PlotPosition> positions = new List<PlotPosition>(currentPiece.NumberOfCollecters);

      PlotPosition primaryCollectorPosition = new PlotPosition(currentPiece.CurrentCollector.Range - plotIncrement, 
                                                               currentPiece.CurrentCollector.Row);
      positions.Add(primaryCollectorPosition);

      for (int i = 1; i < currentPiece.NumberOfCollecters; i++)
      {
        int newRow;
        if (currentPiece.IsFlipped)
        {
          newRow = primaryCollectorPosition.Row - i;
          if (newRow >= 1)
          {
            PlotPosition newPlotPosition = new PlotPosition(primaryCollectorPosition.Range, newRow);
            positions.Add(newPlotPosition);
          }
        }
        else
        {
          newRow = primaryCollectorPosition.Row + i;
          if (newRow <= MapSize.RowsWide)
          {
            PlotPosition newPlotPosition = new PlotPosition(primaryCollectorPosition.Range, newRow);
            positions.Add(newPlotPosition);
          }
        }
      }

      // Unlike the other primary moves, this can turn the flag on: NoteTaking with a Left
      // secondary direction flips the new piece even when the current one is not flipped.
      bool isFlipped = false;
      if (CollectionOrder.Equals(Navigator.Order.NoteTaking) && CurrentSecondaryDirection.Equals(Direction.Left) || currentPiece.IsFlipped)
        {
          isFlipped = true;
        }

        return new CollectorPiece(positions, isFlipped);
    }

    /// <summary>
    /// Moves the primary collector to lower rows, stopping at row 1. The rest spread across ranges,
    /// downward when flipped and upward otherwise, dropping any off the map.
    /// </summary>
    private CollectorPiece CreateNavigationPiecePrimaryDirectionLeft(CollectorPiece currentPiece, int plotIncrement)
    {
      if (currentPiece.CurrentCollector.Row - plotIncrement < 1)
      {
        return null;
      }

      List<PlotPosition> positions = new List<PlotPosition>(currentPiece.NumberOfCollecters);

      PlotPosition primaryCollectorPosition = new PlotPosition(currentPiece.CurrentCollector.Range, 
                                                               currentPiece.CurrentCollector.Row - plotIncrement);
      positions.Add(primaryCollectorPosition);

      for (int i = 1; i < currentPiece.NumberOfCollecters; i++)
      {
        int newRange;
        if (currentPiece.IsFlipped)
        {
          newRange = primaryCollectorPosition.Range - i;
          if (newRange >= 1)
          {
            PlotPosition newPlotPosition = new PlotPosition(newRange, primaryCollectorPosition.Row);
            positions.Add(newPlotPosition);
          }
        }
        else
        {

          newRange = primaryCollectorPosition.Range + i;
          if (newRange <= MapSize.RangesDeep)
          {
            PlotPosition newPlotPosition = new PlotPosition(newRange, primaryCollectorPosition.Row);
            positions.Add(newPlotPosition);
          }
        }
      }

      return new CollectorPiece(positions, currentPiece.IsFlipped);
    }

    /// <summary>
    /// Mirror of the Left case, moving to higher rows up to RowsWide.
    /// </summary>
    private CollectorPiece CreateNavigationPiecePrimaryDirectionRight(CollectorPiece currentPiece, int plotIncrement)
    {
      if (currentPiece.CurrentCollector.Row + plotIncrement > MapSize.RowsWide)
      {
        return null;
      }

      List<PlotPosition> positions = new List<PlotPosition>(currentPiece.NumberOfCollecters);

      PlotPosition primaryCollectorPosition = new PlotPosition(currentPiece.CurrentCollector.Range, 
                                                               currentPiece.CurrentCollector.Row + plotIncrement);
      positions.Add(primaryCollectorPosition);

      for (int i = 1; i < currentPiece.NumberOfCollecters; i++)
      {
        int newRange;
        if (currentPiece.IsFlipped)
        {
          newRange = primaryCollectorPosition.Range - i;
          if (newRange >= 1)
          {
            PlotPosition newPlotPosition = new PlotPosition(newRange, primaryCollectorPosition.Row);
            positions.Add(newPlotPosition);
          }
        }
        else
        {
          newRange = primaryCollectorPosition.Range + i;

          if (newRange <= MapSize.RangesDeep)
          {
            PlotPosition newPlotPosition = new PlotPosition(newRange, primaryCollectorPosition.Row);
            positions.Add(newPlotPosition);
          }
        }
      }

      return new CollectorPiece(positions, currentPiece.IsFlipped);
    }

    /// <summary>
    /// On success the primary direction reverses, so the next primary steps run back the other way
    /// along the new band; the piece gets the ChangeDirection sound.
    /// </summary>
    private CollectorPiece MoveSecondaryDirection(CollectorPiece currentPiece)
    {
      CollectorPiece createCollectorPiece;

      switch (CurrentSecondaryDirection)
      {
        case Direction.Up:
          createCollectorPiece = CreateNavigationPieceSecondaryDirectionUp(currentPiece);
          break;
        case Direction.Down:
          createCollectorPiece = CreateNavigationPieceSecondaryDirectionDown(currentPiece);
          break;
        case Direction.Right:
          createCollectorPiece = CreateNavigationPieceSecondaryDirectionRight(currentPiece);
          break;
        case Direction.Left:
          createCollectorPiece = CreateNavigationPieceSecondaryDirectionLeft(currentPiece);
          break;
        default:
          throw new NavigationException(FrsBase.GetResourceString("UnknownNavigationDirectionError"));
      }

      if (createCollectorPiece != null)
      {
        createCollectorPiece.CurrentCollectorSound = NavSounds.Sound.ChangeDirection;
        CurrentPrimaryDirection = FlipDirection(CurrentPrimaryDirection);
      }

      return createCollectorPiece;
    }

    /// <summary>
    /// Builds a piece in the next band of rows to the left, sized Math.Min(CollectorCount,
    /// remaining positions); range here holds a row number.
    /// </summary>
    private CollectorPiece CreateNavigationPieceSecondaryDirectionLeft(CollectorPiece currentPiece)
    {
      int numberRemainingPositionsInSerpentine = RemainingSerpentine(currentPiece);
      if (numberRemainingPositionsInSerpentine < 1)
      {
        return null;
      }

      int numberOfNewCollectors = Math.Min(CollectorCount, numberRemainingPositionsInSerpentine);
      List<PlotPosition> positions = new List<PlotPosition>(numberOfNewCollectors);

      int range;
      int increment;
      // The current piece is reversed here, which toggles its IsFlipped; that toggled flag then
      // sets the increment and the new piece's flag.
      if (CollectionOrder.Equals(Navigator.Order.Harvest) && numberRemainingPositionsInSerpentine > 1)
      {
        range = currentPiece.IsFlipped ? currentPiece.LastCollector.Row - numberOfNewCollectors : currentPiece.CurrentCollector.Row - 1;

        currentPiece.FlipCollectors();
      }
      else
      {
        range = currentPiece.IsFlipped ? currentPiece.LastCollector.Row - 1 : currentPiece.CurrentCollector.Row - 1;
      }

      increment = currentPiece.IsFlipped ? 1 : -1;

      PlotPosition primaryCollectorPosition = new PlotPosition(currentPiece.CurrentCollector.Range, range);
      positions.Add(primaryCollectorPosition);

      for (int i = 1; i < numberOfNewCollectors; i++)
      {
        PlotPosition additionalPlotPosition = new PlotPosition(primaryCollectorPosition.Range, range - (i * increment));
        positions.Add(additionalPlotPosition);
      }

      

      return new CollectorPiece(positions, currentPiece.IsFlipped);
    }

    /// <summary>
    /// Example for NoteTaking, not flipped, rows 5 and 6, RowsWide 8, CollectorCount 2: two
    /// positions remain, range is 7 and increment is 1, giving rows 7 and 8.
    /// </summary>
    private CollectorPiece CreateNavigationPieceSecondaryDirectionRight(CollectorPiece currentPiece)
    {
      int numberRemainingPositionsInSerpentine = RemainingSerpentine(currentPiece);
      if (numberRemainingPositionsInSerpentine < 1)
      {
        return null;
      }

      int numberOfNewCollectors = Math.Min(CollectorCount, numberRemainingPositionsInSerpentine);
      List<PlotPosition> positions = new List<PlotPosition>(numberOfNewCollectors);

      int range;
      int increment;
      // Harvest with the same numbers: range is 6+2=8, FlipCollectors makes the current piece
      // flipped, and increment becomes -1. That gives rows 8 and 7, filling the band from its far
      // side.
      if (CollectionOrder.Equals(Navigator.Order.Harvest))
      {
        range = currentPiece.IsFlipped ? currentPiece.CurrentCollector.Row + 1 : currentPiece.LastCollector.Row + numberOfNewCollectors;

        currentPiece.FlipCollectors();
      }
      else
      {
        range = currentPiece.IsFlipped ? currentPiece.CurrentCollector.Row + 1 : currentPiece.LastCollector.Row + 1;
      }

      increment = currentPiece.IsFlipped ? -1 : 1;

      PlotPosition primaryCollectorPosition = new PlotPosition(currentPiece.CurrentCollector.Range, range);
      positions.Add(primaryCollectorPosition);

      for (int i = 1; i < numberOfNewCollectors; i++)
      {
        PlotPosition additionalPlotPosition = new PlotPosition(primaryCollectorPosition.Range, range + (i * increment));
        positions.Add(additionalPlotPosition);
      }

      return new CollectorPiece(positions, currentPiece.IsFlipped);
    }

    /// <summary>
    /// Same as the Right case along ranges. The band lies above LastCollector, or above the primary
    /// collector when the piece is flipped.
    /// </summary>
    private CollectorPiece CreateNavigationPieceSecondaryDirectionUp(CollectorPiece currentPiece)
    {
      int numberRemainingPositionsInSerpentine = RemainingSerpentine(currentPiece);
      if (numberRemainingPositionsInSerpentine < 1)
      {
        return null;
      }

      int numberOfNewCollectors = Math.Min(CollectorCount, numberRemainingPositionsInSerpentine);
      List<PlotPosition> positions = new List<PlotPosition>(numberOfNewCollectors);

      int range;
      int increment;
      if (CollectionOrder.Equals(Navigator.Order.Harvest))
      {
        range = currentPiece.IsFlipped ? currentPiece.CurrentCollector.Range + 1 : currentPiece.LastCollector.Range + numberOfNewCollectors;

        currentPiece.FlipCollectors();
      }
      else
      {
        range = currentPiece.IsFlipped ? currentPiece.CurrentCollector.Range + 1 : currentPiece.LastCollector.Range + 1;
      }

      increment = currentPiece.IsFlipped ? -1 : 1;

      PlotPosition primaryCollectorPosition = new PlotPosition(range, currentPiece.CurrentCollector.Row);
      positions.Add(primaryCollectorPosition);

      for (int i = 1; i < numberOfNewCollectors; i++)
      {
        PlotPosition additionalPlotPosition = new PlotPosition(range + (i * increment), primaryCollectorPosition.Row);
        positions.Add(additionalPlotPosition);
      }

      return new CollectorPiece(positions, currentPiece.IsFlipped);
    }

    /// <summary>
    /// Outside Harvest the start is one range below LastCollector whatever the flip. Increment is 1
    /// for a flipped piece and -1 otherwise, and is applied by subtraction.
    /// </summary>
    private CollectorPiece CreateNavigationPieceSecondaryDirectionDown(CollectorPiece currentPiece)
    {
      int numberRemainingPositionsInSerpentine = RemainingSerpentine(currentPiece);
      if (numberRemainingPositionsInSerpentine < 1)
      {
        return null;
      }

      int numberOfNewCollectors = Math.Min(CollectorCount, numberRemainingPositionsInSerpentine);
      List<PlotPosition> positions = new List<PlotPosition>(numberOfNewCollectors);

      int increment = -1;
      int range;
      if (CollectionOrder.Equals(Navigator.Order.Harvest))
      {
        range = currentPiece.IsFlipped ? currentPiece.LastCollector.Range - numberOfNewCollectors : currentPiece.CurrentCollector.Range - 1;

        currentPiece.FlipCollectors();
      }
      else
      {
        range = currentPiece.LastCollector.Range - 1;
      }
      if (currentPiece.IsFlipped) { increment = 1; }

      PlotPosition primaryCollectorPosition = new PlotPosition(range, currentPiece.CurrentCollector.Row);
      positions.Add(primaryCollectorPosition);

      for (int i = 1; i < numberOfNewCollectors; i++)
      {
        PlotPosition additionalPlotPosition = new PlotPosition(range - (i * increment), primaryCollectorPosition.Row);
        positions.Add(additionalPlotPosition);
      }

      return new CollectorPiece(positions, currentPiece.IsFlipped);
    }

    /// <summary>
    /// Counts plots between the piece's edge facing the secondary direction and the map edge.
    /// Flipped pieces run toward lower rows or ranges, so that edge is the primary or last
    /// collector. Example: primary Up, secondary Right, not flipped, last row 6, RowsWide 8 gives
    /// 2.
    /// </summary>
    private int RemainingSerpentine(CollectorPiece currentPiece)
    {
      int numberOfPositionsInFullSerpentine = 0;

      switch (CurrentPrimaryDirection)
      {
        case Direction.Up:
        case Direction.Down:
          if (CurrentSecondaryDirection == Direction.Right)
          {
            numberOfPositionsInFullSerpentine = currentPiece.IsFlipped ? MapSize.RowsWide - currentPiece.CurrentCollector.Row : MapSize.RowsWide - currentPiece.LastCollector.Row;
          }
          else
          {
            // Any secondary direction other than Right counts down to row 1.
            numberOfPositionsInFullSerpentine = currentPiece.IsFlipped ? currentPiece.LastCollector.Row - 1 : currentPiece.CurrentCollector.Row - 1;
          }
          break;
        case Direction.Left:
        case Direction.Right:
          if (CurrentSecondaryDirection == Direction.Up)
          {
            numberOfPositionsInFullSerpentine = currentPiece.IsFlipped ? MapSize.RangesDeep - currentPiece.CurrentCollector.Range : MapSize.RangesDeep - currentPiece.LastCollector.Range;
          }
          else
          {
            numberOfPositionsInFullSerpentine = currentPiece.IsFlipped ? currentPiece.LastCollector.Range - 1 : currentPiece.CurrentCollector.Range - 1;
          }
          break;
      }

      return numberOfPositionsInFullSerpentine;
    }
    #endregion
  }
}
