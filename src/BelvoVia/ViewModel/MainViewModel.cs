/*
 * Polls a KDS server connection and reports its state to subscribers. Executing
 * GetConnectionCommand runs a check. On the first run only, it also starts a 20-second timer whose
 * ticks rerun the same check. Each check asks the registered connection service about
 * Utility.KdsServerUrl and stores the result in Utility.IsConnected. It then loads a matching beep
 * into the shared audio player and raises StatusConnection with the status, the player and an
 * indicator color. kdsVersion holds the app version label for binding.
 */
using BelvoVia.Helper;
using Plugin.SimpleAudioPlayer;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;







namespace BelvoVia.ViewModel
{
	public class MainViewModel : INotifyPropertyChanged
	{
		public ICommand GetConnectionCommand;
		private ISimpleAudioPlayer _warningSound;



		public MainViewModel()
		{
			// The command maps to TimerClock, so no check or timer runs until the command is
			// executed; construction alone starts nothing.
			GetConnectionCommand = new Command(TimerClock);
			kdsVersion = "v. " + VersionTracking.CurrentVersion;

		}
		// Variaveis
		private string _kdsversion;
		public string kdsVersion
		{
			get { return _kdsversion; }
			set { _kdsversion = value; NotifyPropertyChanged("kdsVersion"); }
		}

		// Fim>>  Variaveis>>

		public delegate void StatusConnectionHandler(bool connectionStatus, ISimpleAudioPlayer warningSound, Color colorIndicatorView);

		public event StatusConnectionHandler StatusConnection;
		public event PropertyChangedEventHandler PropertyChanged;


		private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		bool _isFirstTime = true;
		private async void TimerClock()
		{
			await VerifyConnection();


			// Esse If vai resolver a primeira vez que o app for executado. Para iniciar
			// o MainView em paralelo com o Timer verification conection.
			if (_isFirstTime == true)
			{
				
				await VerifyConnection();

				
				// System.Timers.Timer raises Elapsed on a thread-pool thread, so checks triggered
				// by ticks, and the StatusConnection events they raise, run off the UI thread.
				Timer ElapsedConnectionTimer = new Timer { Interval = 20000 };  

				ElapsedConnectionTimer.Elapsed += ElapsedTime_EventHandler;
				
				ElapsedConnectionTimer.Start();

				

				// Clearing the flag after starting the timer keeps later ticks and later command
				// runs from creating more timers.
				_isFirstTime = false;
			}


		}

		
		private void ElapsedTime_EventHandler(object sender, ElapsedEventArgs e)
		{
			TimerClock();		
		}
		

		/// <summary>
		/// Método userd to verify server KDS connection.
		/// </summary>
		/// <returns></returns>
		public async Task VerifyConnection()
		{
			bool connectionStatus = await DependencyService.Get<Services.IConnectionService>().VerifyConnection(Utility.KdsServerUrl);

			// The same player is fetched and reloaded on every check, so subscribers receive it
			// already loaded with the sound matching the current status.
			_warningSound = CrossSimpleAudioPlayer.Current;

			if (connectionStatus)
			{
				Utility.IsConnected = true;

				_warningSound.Load("BeepConnected.wav");
				Color colorIndicatorView = Color.MediumSpringGreen;

				OnStatusConnection(connectionStatus, _warningSound, colorIndicatorView);
			}
			else
			{
				Utility.IsConnected = false;

				_warningSound.Load("BeepDisconnected.wav");
				Color colorIndicatorView = Color.Red;

				OnStatusConnection(connectionStatus, _warningSound, colorIndicatorView);

			}

		}

		protected virtual void OnStatusConnection(bool connection, ISimpleAudioPlayer warningSound, Color colorIndicatorView)
		{
			StatusConnection?.Invoke(connection, warningSound, colorIndicatorView);
		}


		


	}
}
