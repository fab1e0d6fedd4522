namespace PeldaRia
{
	/// <summary>Which bolt holes go into the chain: none, all, or those seen end-on in the view.</summary>
	public enum HoleOrientationTypes
	{
		NONE,
		ALL,
		SEENABLE
	}

	public enum HoleUniqueDistanceTypes
	{
		NONE,
		YES,
		NO
	}

	public enum CombineEqualDimensionsTypes
	{
		YES,
		NO
	}

	public enum DimensionRelatedTypes
	{
		ALL_POINTS,
		PROFILE,
		REFERENCE_POINTS
	}

	/// <summary>Spacing of the chain ("+") and of the total ("="); the *_NO formats leave the total out.</summary>
	public enum TextFormatTypes
	{
		NONE,
		FULL_FULL,
		SHORT_FULL,
		SHORT_SHORT,
		FULL_NO,
		SHORT_NO
	}

	public enum TotalDimensionValueType
	{
		NONE,
		SUM_OF_VALUES,
		MEASURED_VALUE
	}

	public enum YesNoEnum
	{
		YES,
		NO
	}

	public enum ValueTypes
	{
		STRING,
		INTEGER,
		DOUBLE,
		DATETIME
	}
}
