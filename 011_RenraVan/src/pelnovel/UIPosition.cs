using Microsoft.Win32;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace pelnovel {
	/// <summary>
	/// Remembers a form's screen and location in the current user's registry and moves it back
	/// there when it loads. The constructor hooks the form's events, so one instance per form is
	/// enough.
	/// </summary>
	public class UIPosition {

		//	fields
		//========================================================================

		/// <summary>
		/// Registry path for storing the parameters.
		/// </summary>
		private const string SOFTWARE = "SOFTWARE\\Tekla\\CS_APP";

		/// <summary>
		/// Holds the last know state of the dialog.
		/// </summary>
		private Enum lastWindowState = null;

		/// <summary>
		/// Holds the dialog and its last known location.
		/// </summary>
		private Form m_dialog = null;
		/// <summary>
		/// The location from the latest move, with the one before it kept in oldLocation so a save
		/// while minimized can use the last position before minimizing.
		/// </summary>
		private Point m_lastLocation;
		/// <summary>
		/// Key suffix taken from the form's ToString text, cut at the first comma; forms of the
		/// same type share one saved position.
		/// </summary>
		private string m_path = string.Empty;

		/// <summary>
		/// Holds the old location of the dialog.
		/// </summary>
		private Point oldLocation = Point.Empty;

		/// <summary>
		/// Holds the old state of the dialog, if needed.
		/// </summary>
		private Enum prevWindowState = null;

		//	constuctor:	UIPosition
		//	constuctor:	UIPosition
		//========================================================================
		/// <summary>
		/// Class' constructor. This class works by acting automatically by acting
		/// on a Dialog.
		/// </summary>
		/// <param name="dialog">A reference to a Form object.</param>
		/// <param name="enambleFixedSize">If set to <c>true</c> the dialog size is Fixed.</param>
		public UIPosition(	Form dialog, 
							bool enambleFixedSize = true)
			: this() {

			//	store the form
			this.m_dialog = dialog;

			//	gets the path to use
			this.getPosition();

			//	attaches the event
			this.m_dialog.FormClosed += this.OnDialogClosed;
			// Load restores the position, while LocationChanged, Deactivate and FormClosed keep
			// the saved values current.
			this.m_dialog.Load += this.OnLoadDialog;
			this.m_dialog.Deactivate += this.OnDialogDeactivate;
			// A move only records the location here; it is written to the registry on the next
			// deactivation or close.
			this.m_dialog.LocationChanged += this.OnLocationChanged;

			//	fixes the size
			if( enambleFixedSize )
				this.fixDialogSize();
			}

		//========================================================================
		private UIPosition() {
			this.m_path = string.Empty;
			this.m_dialog = null;
			this.m_lastLocation = Point.Empty;
			this.oldLocation = Point.Empty;
			this.lastWindowState = null;
			}

		//	Events:	Lost Focus
		//				Closed
		//	Events:	Lost Focus
		//				Closed
		//========================================================================
		/// <summary>
		/// The dialog lost focus event.
		/// </summary>
		private void OnDialogDeactivate(object sender, EventArgs e) {
			// Saving on every focus loss keeps a position stored even if the host ends without
			// closing the dialog.
			this.savePosition();
			}

		//========================================================================
		/// <summary>
		/// The dialog closed.
		/// </summary>
		private void OnDialogClosed(object sender, FormClosedEventArgs e) {
			this.savePosition();
			}

		//	Method:	Path of the key
		//	Method:	Path of the key
		//========================================================================
		/// <summary>
		/// Gets/Sets the path for reading/writing the position.
		/// </summary>
		private void getPosition() {
			this.m_path = string.Empty;

			// With no dialog the path stays empty and every form would share the bare base key.
			if( this.m_dialog != null )
				this.m_path = this.m_dialog.TopLevelControl.ToString();

			//	Split the string
			this.m_path = this.m_path.Split( ',' )[0];
			}

		//	Events:	Move
		//	Events:	Move
		//========================================================================
		/// <summary>
		/// Occurs when the dialog location changed.
		/// </summary>
		private void OnLocationChanged(object sender, EventArgs e) {
			
			// Shift the previous values first, so savePosition can fall back to the location from
			// before the last move.
			this.oldLocation = this.m_lastLocation;
			this.prevWindowState = this.lastWindowState;

			//	Stores the last known location and state
			if( this.m_dialog != null ) {
				this.m_lastLocation = this.m_dialog.Location;
				// Stored as Enum, so it is compared through Equals and not with ==.
				this.lastWindowState = this.m_dialog.FindForm().WindowState;
				}
			}

		//	Events:	Load
		//	Events:	Load
		//========================================================================
		/// <summary>
		/// Occurs when the Dialog is loaded.
		/// </summary>
		private void OnLoadDialog(object sender, EventArgs e) {

			// The position is restored before the window states are seeded, so the restore move is
			// not taken as a user move from minimized.
			this.restorePosition();

			//	Holds the actual state
			if( this.m_dialog != null ) {
				this.prevWindowState = this.m_dialog.FindForm().WindowState;
				this.lastWindowState = this.m_dialog.FindForm().WindowState;
				}
			}

		//	Registry:	Read/Write functions
		//	Registry:	Read/Write functions
		//========================================================================
		/// <summary>
		/// Gets the specified key from registry.
		/// </summary>
		/// <param name="path">The path.</param>
		/// <param name="Point">A reference to the location.</param>
		/// <param name="screen">A reference to the device name.</param>
		/// <returns>
		/// Returns true if the value is read, false otherwise.
		/// </returns>
		private bool fromRegistry(	string path, 
											ref Point Point, 
											ref string screen) {

			//	Defines a return value
			bool returnValue = false;

			try {
				// The path is appended directly after CS_APP with no separator, so the key name is
				// the base plus the form text.
				RegistryKey key = Registry.CurrentUser.OpenSubKey(	"SOFTWARE\\Tekla\\CS_APP" + path);

				//	Check the object
				if( key == null )
					return false;

				//	Reads the value
				Point.X = (int)key.GetValue( "X" );
				// A missing value yields null, and the unboxing cast throws; the catch then
				// reports failure and the defaults are kept.
				Point.Y = (int)key.GetValue( "Y" );
				screen = (string)key.GetValue( "SCREEN" );

				//	Check the name
				if( screen == null )
					return false;

				// True only when X, Y and SCREEN are all present; X and Y may already be written
				// through the ref when this returns false.
				returnValue = true;
				}
			catch(Exception) {
				returnValue = false;
				}

			return returnValue;
			}

		//	Sets a value
		//	Sets a value
		//========================================================================
		/// <summary>
		/// Saves to registry.
		/// </summary>
		/// <param name="path">The path.</param>
		/// <param name="Point">The Point.</param>
		/// <param name="screen">The screen.</param>
		/// <returns>
		/// True if saved correctly.
		/// </returns>
		private bool toRegistry(	string path, 
											Point Point, 
											Screen screen) {

			//	Defines a default value
			bool returnValue = false;

			// Any registry failure is swallowed; saving is best effort and the return value tells
			// only whether it worked.
			try {

				//	Creates a new key or writes to an existing one
				RegistryKey key = Registry.CurrentUser.CreateSubKey(
					"SOFTWARE\\Tekla\\CS_APP" + path );

				//	Save the state
				key.SetValue( "X", Point.X );
				key.SetValue( "Y", Point.Y );
				// The screen is stored by device name, so the position can be restored on the same
				// monitor when the layout changes.
				key.SetValue( "SCREEN", screen.DeviceName );

				//	Indicate the save is success
				returnValue = true;
				}
			catch(Exception) {
				returnValue = false;
				}

			return returnValue;
			}

		//	Method:	Restore and save position
		//	Method:	Restore and save position
		//========================================================================
		/// <summary>
		/// Restores the UI position.
		/// </summary>
		private void restorePosition() {

			//	Gets all screens
			Screen[] screens = Screen.AllScreens;
			// With no screens there is nothing to place against and the form keeps its default
			// location.
			if( screens.Length < 1 )
				return;

			//	Gets the current height and width of the primary screen
			int currentScreenHeight = Screen.PrimaryScreen.WorkingArea.Height;
			int currentScreenWidth = Screen.PrimaryScreen.WorkingArea.Width;
			Screen currentScreen = Screen.PrimaryScreen;
			// Default is one fifth into the primary working area, e.g. 1920x1040 gives (384, 208),
			// used when nothing is stored.
			Point setPoint = new Point(	currentScreenWidth / 5, 
												currentScreenHeight / 5 );
			Point Point = new Point( currentScreenWidth / 5, 
											currentScreenHeight / 5 );
			string screenName = string.Empty;
	
			//	Loads the UI position from registry
			if( this.fromRegistry(	this.m_path, 
											ref Point, 
											ref screenName ) == true ) {
				
				//	Checks if the screen is different than the actual screen
				bool valid = false;
				// The stored point is used only if its screen still exists; otherwise the default
				// point on the primary screen stays.
				foreach( Screen s in screens ) {

					//	Checks if we have a valid screen
					if( s.DeviceName.Equals( screenName ) == true ) {
						valid = true;
						currentScreenHeight = s.WorkingArea.Height;
						currentScreenWidth = s.WorkingArea.Width;
						currentScreen = s;

						//	Updates the location
						setPoint = Point;
						}
					}

				//	If not valid sets to default
				if( valid == false )
					screenName = screens[0].DeviceName;

				//	Checks if the Point is valid
				if( setPoint.X > currentScreenWidth - 20 ) {

					//	If the dialog is loaded, then resize the size
					if( this.m_dialog != null )
						setPoint.X = currentScreenWidth - this.m_dialog.Width;
					}

				//	Too far left
				else if( setPoint.X < 0 - 20 )
					setPoint.X = 0;

				//	Checks if the Point is valid
				if( setPoint.Y > currentScreenHeight - 20 ) {

					//	If the dialog is loaded, then resize the size
					if( this.m_dialog != null )
						setPoint.Y = currentScreenHeight - this.m_dialog.Height;
					}

				//	Too far up
				else if( setPoint.Y < 0 - 20 )
					setPoint.Y = 0;
				}

			//	Sets the Point
			setPoint.X += currentScreen.Bounds.Left;
			// Stored coordinates are relative to the screen, so the screen bounds' origin is added
			// back to get desktop coordinates.
			setPoint.Y += currentScreen.Bounds.Top;

			//	Sets the location
			if( this.m_dialog != null )
				this.m_dialog.Location = setPoint;
			}

		//========================================================================
		/// <summary>
		/// Saves the UI position.
		/// </summary>
		private void savePosition() {

			//	Defines a default value
			bool useOldLocation = false;

			//	Checks if the dialog is minimized
			if( this.m_dialog != null &&
				this.m_dialog.WindowState == FormWindowState.Minimized ) {

				//	Nothing valid to save
				if( this.oldLocation.IsEmpty ||
					FormWindowState.Minimized.Equals( this.prevWindowState ) )
					return;

				// A minimized form sits off screen, so the location from before minimizing is
				// saved instead.
				useOldLocation = true;
				}

			//	Gets the current screen
			Screen currentScreen = Screen.PrimaryScreen;

			//	Gets the screen of the dialog
			if( this.m_dialog != null ) {
				Rectangle screenSize = 
					Screen.GetWorkingArea( this.m_dialog );
					// Screen.FromControl picks the monitor that holds most of the dialog, and the
					// saved point is made relative to that monitor's bounds.
					currentScreen = Screen.FromControl( this.m_dialog );
				}	// if( this.m_dialog != null )

			//	Defines a default value
			Point defaultLocation = Point.Empty;

			//	Checks if minimized state
			if( useOldLocation )
				defaultLocation = new Point(	this.oldLocation.X - currentScreen.Bounds.Left, 
														this.oldLocation.Y - currentScreen.Bounds.Top );
			else {

				//	Checks the dialog exists
				if( this.m_dialog != null )
					defaultLocation = new Point(	this.m_dialog.Location.X - currentScreen.Bounds.Left, 
															this.m_dialog.Location.Y - currentScreen.Bounds.Top );
				}	// if else useOldLocation

			//	Saves to registry
			this.toRegistry(	this.m_path, 
									defaultLocation, 
									currentScreen );
			}

		//	Helpers
		//	Helpers
		//========================================================================
		/// <summary>
		/// Disables the size of the Dialog.
		/// </summary>
		private void fixDialogSize() {

			//	Gets the dialog after a Form load
			if( this.m_dialog != null ) {

				//	Sets the dialog size only after removing the resize option
				this.m_dialog.MinimumSize = this.m_dialog.Size;
				// Equal minimum and maximum sizes lock the current size; this runs in the
				// constructor, so it uses the size set before then.
				this.m_dialog.MaximumSize = this.m_dialog.Size;
				}
			}
		}
	}
