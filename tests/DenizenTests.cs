/*
 * Checks AStar on small hand-built grids, then checks in a running session that walking denizens
 * stay off blocked ground tiles and that at least one of them moves.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The people who walk about the kingdom, and their path finding.</summary>
	public class DenizenTests
	{
		/// <summary>
		/// The same value marks a blocked cell in the test grids, is passed to AStarMap2D as its
		/// blocked value, and must never be on a ground tile under a walker.
		/// </summary>
		const int Blocked = int.MaxValue;

		// 1 is free; the wall in column 2 leaves a gap at the bottom row
		static int[,] Grid(bool gap)
		{
			var grid = new int[5, 5];
			for (int y = 0; y < 5; y++)
				for (int x = 0; x < 5; x++)
					grid[y, x] = x == 2 && (y < 4 || !gap) ? Blocked : 1;
			return grid;
		}

		[Fact]
		public void AStarFindsTheShortestPathRoundAnObstacle()
		{
			// Twelve entries for twelve moves means the path leaves out the start tile and ends on
			// the goal.
			List<Coordinates> path = new AStar().FindPath(new AStarMap2D(Grid(true), Blocked), new Coordinates(0, 0), new Coordinates(4, 0));

			// round the wall through the gap at (2, 4): 4 down, 4 across, 4 up
			Assert.Equal(12, path.Count);
			Assert.Equal(new Coordinates(4, 0), path.Last());
			Assert.DoesNotContain(path, c => c.x == 2 && c.y < 4);
			// Each step changes x or y by exactly one, so the path never jumps and never goes
			// diagonally.
			for (int i = 1; i < path.Count; i++)
				Assert.Equal(1, System.Math.Abs(path[i].x - path[i - 1].x) + System.Math.Abs(path[i].y - path[i - 1].y));
		}

		[Fact]
		public void AStarReportsNoPathWhenTheGoalIsWalledOff()
		{
			// Without the gap, column 2 is blocked in every row, so FindPath returns null.
			Assert.Null(new AStar().FindPath(new AStarMap2D(Grid(false), Blocked), new Coordinates(0, 0), new Coordinates(4, 0)));
		}

		[Fact]
		public void DenizensAppearAndWalkOnlyOnFreeTiles()
		{
			using var game = new GameSession();
			game.WaitForMainScreen();
			Denizen[] denizens = Object.FindObjectsOfType<Denizen>();
			Assert.NotEmpty(denizens);

			cDenizenMap map = Singleton<cDenizenMap>.Instance;
			Assert.True(map.GetWalkableGroundTiles().Count < map.rows * map.columns, "the buildings block tiles");
			var start = denizens.ToDictionary(d => d, d => d.denizenModel.currentTile);
			bool moved = false;
			// 3600 frames of 0.03 seconds each, about 108 seconds of play.
			for (int frame = 0; frame < 120 * 30; frame++)
			{
				game.Do("wait 0.03");
				// Flying denizens are left out of the tile check.
				foreach (Denizen d in denizens.Where(d => !d.denizenModel.hasFlight))
				{
					Coordinates at = d.denizenModel.currentTile;
					Assert.NotEqual(Blocked, map.GetGroundMapTile(at.x, at.y));
					moved |= !at.Equals(start[d]);
				}
			}
			Assert.True(moved);
		}
	}
}
