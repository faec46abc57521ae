/*
 * Application class whose constructor does nothing beyond base initialization.
 */
namespace TRUStoryInstaller{
	public partial class App:System.Windows.Application{
		public App(){
		}
	}
}
