using System;
using System.Collections.Generic;
using System.Linq;
using pelnovel;
using Tekla.Structures.Model;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Plugins;
using Model = Tekla.Structures.Model.Model;

namespace CS_Roof_generator_Net_m072
{
	/// <summary>
	/// One roof plate being laid out. It collects corner points, tracks the remaining roof height
	/// as higher corners arrive, and turns the points into an ordered outline.
	/// </summary>
	public class RoofPlates
	{
		public RoofPlates(GeometricPlane roofPlane, RoofPlateData roofPlateData, double height, bool create, double remainingHeight,int type)
		{

			RoofPlane = roofPlane;
			RoofPoints = new List<Point>();
			MaxPlateHeight = height;
			Create = create;
			Angle = roofPlateData.Angle;
			WasMerged = false;
			FirstLayer = roofPlateData.FirstLayer;
			RemainingHeight = remainingHeight;
			FirstLinesFromMergedPlates = new List<LineSegment>();
			StartOffsetFromMergedPlates = new List<double>();
			EndOffsetFromMergedPlates = new List<double>();
			RoofPlateComplete = false;
			StartOverhang = roofPlateData.StartOverhang;
			EndOverhang = roofPlateData.EndOverhang;
			HeightOffset = roofPlateData.Offset;
			// Only type 0 gives a hip roof. Any other value, including a negative one, gives a
			// flat roof.
			if(type == 0)
				RoofType = Tools.RoofType.HipRoof;
			else
				RoofType = Tools.RoofType.FlatRoof;
		}

		/// <summary>
		/// HeightOffset stays 0 here because no RoofPlateData is given.
		/// </summary>
		public RoofPlates(GeometricPlane roofPlane, double height, bool create, double angle, double remainingHeight, int type, bool firstLayer)
		{

			RoofPlane = roofPlane;
			RoofPoints = new List<Point>();
			MaxPlateHeight = height;
			Create = create;
			Angle = angle;
			WasMerged = false;
			FirstLayer = firstLayer;
			RemainingHeight = remainingHeight;
			FirstLinesFromMergedPlates = new List<LineSegment>();
			StartOffsetFromMergedPlates = new List<double>();
			EndOffsetFromMergedPlates = new List<double>();
			RoofPlateComplete = false;
			StartOverhang = 0;
			EndOverhang = 0;
			if (type == 0)
				RoofType = Tools.RoofType.HipRoof;
			else
				RoofType = Tools.RoofType.FlatRoof;
		}

		/// <summary>
		/// Plane, heights, angle and type stay at their defaults. Create stays false.
		/// </summary>
		public RoofPlates()
		{
			RoofPlane = RoofPlane;
			RoofPoints = new List<Point>();
			WasMerged = false;
			FirstLinesFromMergedPlates = new List<LineSegment>();
			StartOffsetFromMergedPlates = new List<double>();
			EndOffsetFromMergedPlates = new List<double>();
			RoofPlateComplete = false;
			StartOverhang = 0;
			EndOverhang = 0;
		}

		/// <summary>
		/// Builds a plate that counts as already merged from a ready list of top points. The list
		/// is used directly, not copied, so later edits to RoofPoints also change the caller's
		/// list.
		/// </summary>
		public RoofPlates(List<Point> topPoints)
		{
			RoofPlane = Tools.GetPlaneFromPointList(topPoints);
			RoofPoints = topPoints;
			MaxPlateHeight = 0;
			Create = true;
			Angle = 0;
			WasMerged = true;
			FirstLayer = false;
			RemainingHeight = 0;
			RoofType = Tools.RoofType.FlatRoof;
			FirstLinesFromMergedPlates = new List<LineSegment>();
			StartOffsetFromMergedPlates = new List<double>();
			EndOffsetFromMergedPlates = new List<double>();
			RoofPlateComplete = false;
			StartOverhang = 0;
			EndOverhang = 0;
		}
		
		//Wartość o jaką się zwiększą rozmiary poindta definiującego stronę w |_| - zwiększa się tak o połowę szerokości bloku.
		public double HeightOffset
		{
			get;
			private set;
		}

		//Płaszczyzna na której płyta jest rozłożona
		public GeometricPlane RoofPlane
		{
			get;
			private set;
		}

		//Maksymalny wymiar w pionie płyty. Wyżej położone wierzchołki nie są dodawane.
		public double MaxPlateHeight
		{
			get;
			private set;
		}

		//Pozostała wysokość dachu, zmniejszana przy dodawaniu wyżej położonych wierzchołków.
		public double RemainingHeight
		{
			get;
			private set;
		}

		//Kąt pod jakim układ współrzędnych płyty jest położony względem Y=0 (XZ)
		public double Angle
		{
			get;
			set;
		}

		//Lista punktów pomiędzy którymi płyta ma być stworzona. Punkty są porządkowane dopiero w SortRoofPoints.
		public List<Point> RoofPoints
		{
			get;
			set;
		}

		//Bool decydujący o tym czy płyta ma być stworzona czy nie.
		public bool Create
		{
			get;
			private set;
		}

		//Bool określający czy plyta została stworzona poprzez połączenie dwóch płyt.
		public bool WasMerged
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

		//Typ dachu
		public Tools.RoofType RoofType
		{
			get;
			private set;
		}

		//Pierwsza linia do wykreślenia
		public LineSegment FirstLine
		{
			get;
			private set;
		}

		//Lista poprzednich linii poczatkowych, wykorzystywana tylko wtedy gdy plyty zostają połączone.
		public List<LineSegment> FirstLinesFromMergedPlates
		{
			get;
			private set;
		}

		//Zmiana poczatkowego overhangu dla płyt powstałych poprzez połączenie
		public List<double> StartOffsetFromMergedPlates
		{
			get;
			private set;
		}

		//Zmiana końcowego overhangu dla płyt powstałych poprzez połączenie
		public List<double> EndOffsetFromMergedPlates
		{
			get;
			private set;
		}

		//Bool decydujący o tym czy dach skończono rozkładać w obecnym kierunku
		public bool RoofPlateComplete
		{
			get;
			set;
		}

		//Overhang na początku nowo dodanej płyty.
		public double StartOverhang
		{
			get;
			private set;
		}

		//Overhang na końcu nowo dodanej płyty.
		public double EndOverhang
		{
			get;
			private set;
		}
		
		//Dodaje pierwszą linię do wykreślenia i dodaje poprzednie linie jeśli zostały połączone płyty.
		public void AddFirstLine(Point point1, Point point2)
		{
			// Points go through AddPoint first, so a corner above MaxPlateHeight or a duplicate is
			// skipped. FirstLine is still recorded between the two given points.
			AddPoint(point1);
			AddPoint(point2);
			FirstLine = new LineSegment(point1, point2);
			// Own start line and overhangs go in first, so index 0 of the three merged lists
			// always describes this plate.
			FirstLinesFromMergedPlates.Add(FirstLine);
			StartOffsetFromMergedPlates.Add(StartOverhang);
			EndOffsetFromMergedPlates.Add(EndOverhang);
		}

		//dodaje wierzchołki płyty i na podstawie ich położenia oblicza pozostałą wysokość dachu.
		public void AddPoint(Point point)
		{
			if(!Tools.ListPointContains(point, RoofPoints))
			{
				if(Compare.LE(point.Z, MaxPlateHeight))
				{
					// Taken before the point is added, so RemainingHeight drops only by the rise
					// above the previous top. For example, old top Z = 2, new Z = 5, so
					// RemainingHeight drops by 3.
					double oldHeight = GetHighestPoint().Z;
					RoofPoints.Add(point);

					if(Compare.GT(point.Z, oldHeight))
						RemainingHeight -= (point.Z - oldHeight);
				}
			}
		}

		//Dodaje tylko jeden wierzchołek na określony indeks
		public void InsertPoint(Point point, int index)
		{
			// Unlike AddPoint, this does not check MaxPlateHeight.
			if(!Tools.ListPointContains(point,RoofPoints))
			{
				double oldHeight = GetHighestPoint().Z;
				RoofPoints.Insert(index, point);

				if(Compare.GT(point.Z, oldHeight))
						RemainingHeight -= (point.Z - oldHeight);
			}
		}

		//Umożliwia sortowanie listy wierzchołków
		public void SortRoofPoints(bool draw = false)
		{
			//Generuje zewnętrzny punkt, "tworzący układ współrzędnych" sortowania dla wszstkich wierzchołków w liście.
			SetPlane tempSetPlane = new SetPlane(new Model());
			tempSetPlane.AddPoints(RoofPoints.ToArray());
			// The sort below compares X, Y and angles about Z, so points are moved into the
			// polygon's own coordinate system for the whole sort.
			tempSetPlane.Begin(Tools.GetCoordinateSystemFromPolygon(RoofPoints));

			Point points = Tools.GetMiddlePoint(RoofPoints);
			Vector v1 = new Vector(RoofPoints[0] - points);
			// Reference point one unit behind the first corner, away from the middle. Angles
			// measured from it against v1 give a sweep order around the plate.
			Point P3 = RoofPoints[0] - (Point)v1.GetNormal();

			// Arguments are swapped to (b, a), so the sort runs in descending angle.
			RoofPoints.Sort(delegate(Point a, Point b){ return CompareFunction(b, a, P3, v1); });
			// Copy taken before cutting, so points dropped by the next two steps can come back as
			// bridge points.
			List<Point> bridgePoints = new List<Point>(RoofPoints); //Backup punktów
			RemovePointsOnLine(); //Usuwanie nadmiaru punktów
			drawOutOfTheBox(); //usuwane wszystkich wierzchołków wystających poza płytę dachu
			FindAlldBridgePoints(bridgePoints); //Znajdowanie i dodawanie "mostów" zapobiegające wychodzeniu poza kształt.
			//usuwanie wierzchołków na lini. Zapobiega to przekraczaniu przez płytę określonej górnej krawędzi
			Tools.RemoveAllPointsOnLine(RoofPoints);

			//Usuwanie punktów na lini bez względu na odległość, stworzenie backupu. Naprawia dziury
			List<Point> newRoofPoints = BackupOfNewRoofPoints();
			// The final copies are also added to SetPlane so that End() converts them back
			// together with the rest.
			tempSetPlane.AddPoints(newRoofPoints.ToArray());

			//Zakończenie metody SetPlane.
			tempSetPlane.End();
			// Replaced only after End(), so the stored points are in the global system.
			RoofPoints = newRoofPoints;

		}

		//Usuwanie nadmiaru punktów
		public void RemovePointsOnLine()
		{
			Tools.RemovePointsOnLine(RoofPoints);
		}

		//Zwraca najwyższy punkt płyty
		public Point GetHighestPoint()
		{
			// Starts at Z = 0, so with no points, or only points below zero, the origin is
			// returned.
			Point MaxPoint = new Point();

			foreach(Point point in RoofPoints)
			{
				if(Compare.GT(point.Z, MaxPoint.Z))
					MaxPoint = new Point(point);
			}

			return MaxPoint;
		}

		//Zmiana wartości poczatrkowego overhangu i dodanie wszystkich linii do wykreślenia, jeśli zostały połączone płyty
		public void PlateWasMerged(RoofPlates anotherPlate)
		{
			WasMerged = true;
			// Only appends the other plate's records. Its points are not taken over here.
			FirstLinesFromMergedPlates.AddRange(anotherPlate.FirstLinesFromMergedPlates);
			StartOffsetFromMergedPlates.AddRange(anotherPlate.StartOffsetFromMergedPlates);
			EndOffsetFromMergedPlates.AddRange(anotherPlate.EndOffsetFromMergedPlates);
		}

		//Zapasowa lista wierzchołków po posortowaniu
		private List<Point> BackupOfNewRoofPoints()
		{
			List<Point> backup = new List<Point>();

			foreach(Point point in RoofPoints)
			{
				backup.Add(new Point(point));
			}

			return backup;
		}

		//Wyszukiwanie i dodawanie mostów pomiędzy wierzchołkami, które naprawiają przekraczanie kształtu.
		private void FindAlldBridgePoints(List<Point> backupPoints)
		{
			// Points that fit no edge yet, keyed to an insert index. They are inserted at the end,
			// with indexes that may have shifted by then.
			Dictionary<Point, int> dictionary = new Dictionary<Point, int>();

			for(int k = 0; k < backupPoints.Count; k++)
			{
				if(!Tools.ListPointContains(backupPoints[k], RoofPoints))
				{
					// Edges start at index 1, so the edge from index 0 to 1 is never tested.
					for(int i = 1; i < RoofPoints.Count; i++)
					{
						int j = (i + 1) % RoofPoints.Count;
						LineSegment line = new LineSegment(RoofPoints[i], RoofPoints[j]);
						if(Compare.ZR(Distance.PointToLineSegment(backupPoints[k], line)))
						{
							// A point on the closing edge, where j is 0, is dropped without being
							// inserted.
							if(j != 0 && j != 1)
								RoofPoints.Insert(j, backupPoints[k]);

							backupPoints.RemoveAt(k);
							k--;
							break;
						}
					}
				}
			}

			for(int i =1; i < RoofPoints.Count ; i++)
			{
				int j = (i + 1) % RoofPoints.Count;
				LineSegment line = new LineSegment(RoofPoints[i], RoofPoints[j]);
				for(int k = 0; k < backupPoints.Count; k++)
				{
					//Jeśli dany punkt nie znajduje się w liście wierzchołków
					if(!Tools.ListPointContains(backupPoints[k], RoofPoints))
					{
						//i pasuje linia punktu X
						if(Tools.IsBetween(backupPoints[k].X, RoofPoints[i].X, RoofPoints[j].X))
						{
							if(NotAvaliable(i, j, backupPoints[k]))
							{
								if(j != 0 && j != 1 && Compare.NZ(Distance.PointToLineSegment(backupPoints[k], line)) && AvaliableToAdd(backupPoints[k], j, line))
								{
									RoofPoints.Insert(j, backupPoints[k]);
									dictionary.Remove(backupPoints[k]);
									backupPoints.RemoveAt(k);
									// Steps back one edge, because the inserted point has split
									// the current edge.
									--i;
									break;
								}
								else
								{
									if(Compare.NZ(Distance.PointToLineSegment(backupPoints[k], line)) && !dictionary.ContainsKey(backupPoints[k]))
										dictionary.Add(backupPoints[k], j);
								}
							}
							else if(Compare.NZ(Distance.PointToLineSegment(backupPoints[k], line)) && AvaliableToAdd(backupPoints[k], j, line))
							{
								RoofPoints.Insert(j, backupPoints[k]);
								dictionary.Remove(backupPoints[k]);
								backupPoints.RemoveAt(k);
								--i;
								break;
							}
						}
					}
				}
			}

			foreach(Point key in dictionary.Keys)
			{
				RoofPoints.Insert(dictionary[key], key);
			}

		}

		//Sprawdzenie czy dany wierzchołek można dodać
		private bool AvaliableToAdd(Point point, int j, LineSegment line)
		{
			// Holds a distance despite its name. Adding is refused if a later edge lies closer to
			// the point.
			double oldAngle = Distance.PointToLineSegment(point, line);

			for(int i = j; i < RoofPoints.Count; i++)
			{
				int next = (i + 1) % RoofPoints.Count;
				LineSegment line2 = new LineSegment(RoofPoints[i], RoofPoints[next]);

				if(Compare.LT(Distance.PointToLineSegment(point, line2), oldAngle))
					return false;
			}

			return true;
		}

		//Sprawdza czy jest możliwość dodania danego punktu
		private bool NotAvaliable(int i, int j, Point point)
		{
			// Wrap-around to the closing edge always counts as not available.
			if(j == 0)
				return true;

			for(int k = j; k < RoofPoints.Count; k++)
			{
				int next = (k + 1) % RoofPoints.Count;
				if(Tools.IsBetween(point.X, RoofPoints[k].X, RoofPoints[next].X))
				{
					if(Compare.GT(RoofPoints[k].Y, RoofPoints[i].Y) || Compare.GT(RoofPoints[next].Y, RoofPoints[j].Y) || Compare.GT(RoofPoints[next].Y, RoofPoints[i].Y) || Compare.GT(RoofPoints[k].Y, RoofPoints[j].Y))
					{
						return false;
					}
				}
			}

			return true;
		}

		//funkcja usuwania wszystkich wierzchołków, które wystają poza kształt
		private void drawOutOfTheBox()
		{
			int i = 1;
			int f = 0;
			// The last point is copied to the front as a sentinel. Reaching it again marks the end
			// of the pass, and everything from there on is cut.
			Point temp = new Point(RoofPoints[RoofPoints.Count - 1]);
			RoofPoints.Insert(0 ,temp);
			bool breakWhile = false;
			int el = 2;
			// Works like a convex-hull scan: a point that makes a non-left turn (D <= 0) is
			// swapped past.
			while(el < RoofPoints.Count)
			{
				// backtrack while the turn is not convex
				while(D(RoofPoints[f], RoofPoints[i], RoofPoints[el]) <= 0)
				{
					if(i > 0)
					{
						i--;
						f = i - 1 < 0 ? RoofPoints.Count - 1 : i - 1;
					}
					else
					{
						// end of polygon has been reached
						if(Tools.PointsAreSame(RoofPoints[el], temp))
						{
							RoofPoints.RemoveRange(el, RoofPoints.Count - el);
							breakWhile = true;
							break;
						}
						el++;
					}
				}

				if(breakWhile)
					break;

				i++;
				f = i - 1 < 0 ? RoofPoints.Count - 1 : i - 1;
				// Moves the accepted point next in line. The rejected one is kept further along
				// and is not deleted.
				Point swapper = new Point(RoofPoints[i]);
				RoofPoints[i] = new Point(RoofPoints[el]);
				RoofPoints[el] = swapper;
				if(Tools.PointsAreSame(RoofPoints[i], temp))
				{
					RoofPoints.RemoveRange(i, RoofPoints.Count - i);
					return;
				}
				el++;
			}
		}

		//Iloczyn wektorowy określający kierunek skrętu dla punktów a,b,c.
		private double D(Point a, Point b, Point c)
		{
			// Only X and Y are used, so this is meaningful only in the plane coordinate system set
			// in SortRoofPoints.
			var ux = b.X - a.X;
			var uy = b.Y - a.Y;
			var vx = c.X - a.X;
			var vy = c.Y - a.Y;
			return ux * vy - uy * vx;
		}

		//Porównywanie dwóch punktów na podstawie sortowania
		private int CompareFunction(Point point2, Point point1, Point point3, Vector v1)
		{
			int returnInt = 0;

			double angle1 = DegreeFromVectors(new Vector(point2 - point3), v1);
			double angle2 = DegreeFromVectors(new Vector(point1 - point3), v1);

			double number1 = Distance.PointToPoint(point2, point3);
			double number2 = Distance.PointToPoint(point1, point3);

			// For equal angles, or when a point coincides with the reference point, the order
			// falls back to distance from the reference point.
			if(Compare.EQ(angle1, angle2) || Compare.ZR(number1) || Compare.ZR(number2))
			{
				returnInt = number1.CompareTo(number2);
			}
			else
				returnInt = angle1.CompareTo(angle2);

			return returnInt;

		}

		//Rozstrzyganie kąta pomiędzy dwoma wektorami.
		private double DegreeFromVectors(Vector v1, Vector v2)
		{
			double returnValue = 0;

			// Uses the sign of the cross product's Z to extend the 0–180 angle to 0–360. For
			// example, 90° on the positive side becomes 270.
			if(Compare.GT(v2.GetNormal().Cross(v1.GetNormal()).GetNormal().Z, 0))
				returnValue = 360 - RadiansToDegrees(v1.GetAngleBetween(v2));
			else
				returnValue = RadiansToDegrees(v1.GetAngleBetween(v2));

			return returnValue;
		}

		private double RadiansToDegrees(double v)
		{
			return v * (180 / Math.PI);
		}
	}
}
