namespace CS_Roof_generator_Net_m072
{
	/// <summary>
	/// Immutable set of parameters for one roof plate. Every value is fixed at construction and
	/// only read afterwards.
	/// </summary>
	public class RoofPlateData
	{
		/// <summary>
		/// Argument order differs from assignment order, so callers must pass angle, height, start
		/// overhang, end overhang, offset, then the two flags.
		/// </summary>
		public RoofPlateData(double angle, double height, double startOverhang, double endOverhang, double offset, bool createRoofPlate,bool firstLayer)
		{
			Angle = angle;
			CreateRoofPlate = createRoofPlate;
			EndOverhang = endOverhang;
			Height = height;
			StartOverhang = startOverhang;
			FirstLayer = firstLayer;
			Offset = offset;
		}

		//Kąt pomiędzy płytą a układem współrzędnych płyty. Jeśli jest równy 0 - poprostu tworzona jest płaszczyzna równoległa do płaszczyzny XY
		public double Angle
		{
			get;
			private set;
		}

		//Wysokość płyty w pionie
		public double Height
		{
			get;
			private set;
		}

		//Długość zewnętrzna na którą wystaje płyta
		public double StartOverhang
		{
			get;
			private set;
		}
		/// <summary>
		/// Overhang at the end of the plate, paired with StartOverhang.
		/// </summary>
		public double EndOverhang																//oraz z tyłu panelu.
		{
			get;
			private set;
		}

		//Wartość o jaką się zwiększą rozmiary poindta definiującego stronę w |_| - zwiększa się tak o połowę szerokości bloku.
		public double Offset																	
		{
			get;
			private set;
		}

		//Bool decydujący o tym czy płyta ma być stworzona czy nie.
		public bool CreateRoofPlate
		{
			get;
			private set;
		}

		//Bool decydujący o tym czy płyta jest tworzona na pierwsze pietro dachu czy nie.
		public bool FirstLayer 
		{
			get;
			private set;
		}
	}
}
