/*
 * Holds the option enums, their int-to-enum converters, and the numeric and string constants of
 * the RenraVan namespace. Each Get method maps an index through a switch and falls back to the
 * enum's first member for any index the switch does not list, so stored integers outside the range
 * never throw.
 */
namespace RenraVan {
	public class Constants {
		
		public enum Location : int {
			Middle = 0,
			FirstQuarter = 1,
			LastQuarter = 2
			}

		public enum ConsiderPlays : int {
			No = 0,
			YesIncludedMaxValue = 1,
			YesNotIncludedMaxValue = 2
			}

		public enum Align : int {
			No = 0,
			NoAndCombineIfPossible = 1,
			YesIfDistanceIsLowerOrEqual = 2,
			YesAndCombineIfDistanceIsLowerOrEqual = 3
			}

		public const string dimStandard = "standard";
		public const string filterStandard = "standard";
		public const string filterFileExtension = ".SOBJGRP";					//	filterFileExtension
		public const double pointTollerance = 0.25;					// pointTollerance
		public const double lineAngleTollerance = 1.5;				// lineAngleTollerance
		public const double tollerance = 1.0;						// tollerance
		public const double defaultDistance = 2000.0;				// defaultDistance
		public const double minDimValue = 3.0;							// minDimValue
		/// <summary>
		/// Matches the two decimal places DimensionSegment passes to Math.Round for lengths and
		/// offsets.
		/// </summary>
		public const int dimPrecision = 2;								// dimPrecision
		public const int maxPlayWidth = 40;								// maxPlayWidth
		public const int playTollerance = 1;							// playTollerance
		public const int distanceRoundTollerance = 1;				// distanceRoundTollerance
		public const double precision = 1;							//	precision
		public const double moveYPlane = 0.15;						//	moveYPlane
		public const double maxAlignValue = 1000.0;					//	maxAlignValue
		public const string idleString = "albl_Idle";				//	idleString
		public const string processString = "albl_Process";		//	processString
		public const int MaxAttributeLength = 79;						//	MaxAttributeLength

		/// <summary>
		/// Indices 0 to 2 map to the member with the same value; any other index, such as 5 or -1,
		/// gives Middle.
		/// </summary>
		public static Location GetLocation(int index) {
			Location location = Location.Middle;
			switch(index) {
				case 0:
					location = Location.Middle;
					break;
				case 1:
					location = Location.FirstQuarter;
					break;
				case 2:
					location = Location.LastQuarter;
					break;
				}
			return location;
			}		// GetLocation

		/// <summary>
		/// Indices 0 to 2 map to the member with the same value; unlisted indices give No.
		/// </summary>
		public static ConsiderPlays GetConsiderPlays(int index) {
			ConsiderPlays cp = ConsiderPlays.No;
			switch(index) {
				case 0:
					cp = ConsiderPlays.No;
					break;
				case 1:
					cp = ConsiderPlays.YesIncludedMaxValue;
					break;
				case 2:
					cp = ConsiderPlays.YesNotIncludedMaxValue;
					break;
				}
			return cp;
			}		// GetConsiderPlays

		/// <summary>
		/// Indices 0 to 3 are listed; for example, GetAlign(7) falls back to Align.No.
		/// </summary>
		public static Align GetAlign(int index) {
			Align a = Align.No;
			switch(index) {
				case 0:
					a = Align.No;
					break;
				case 1:
					a = Align.NoAndCombineIfPossible;
					break;
				case 2:
					a = Align.YesIfDistanceIsLowerOrEqual;
					break;
				case 3:
					a = Align.YesAndCombineIfDistanceIsLowerOrEqual;
					break;
				}
			return a;
			}		// GetAlign

		/// <summary>
		/// The four members combine PART or GRID with LONG or TRAN; DimensionGroup keeps one of
		/// them as its type.
		/// </summary>
		public enum dimensionType : int {
			PARTLONG = 0,
			PARTTRAN = 1,
			GRIDLONG = 2,
			GRIDTRAN = 3
			}

		public enum gridDirectionType : int {
			HORIZONTAL = 0,
			VERTICAL = 1,
			OTHER = 2
			}
		}
	}
