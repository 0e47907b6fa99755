using Autofac;
using DeepL.Utilities.DI;
using DeepL.Utilities.Program;
using DeepL.Views;

namespace DeepL.DI
{
	/// <summary>
	/// The app's container: every class of Core and the App registered by ContainerRegistration, with
	/// the program, its arguments and this adapter (disposed when the app exits) as given instances.
	/// </summary>
	public sealed class ContainerAdapter : IContainerAdapter
	{
		private readonly IContainer container;

		public ContainerAdapter(IProgram program, IProgramArguments programArguments)
		{
			var builder = new ContainerBuilder();
			builder.RegisterAssemblies(typeof(ContainerRegistration).Assembly, typeof(App).Assembly);
			builder.RegisterInstance(program).As<IProgram>().ExternallyOwned();
			builder.RegisterInstance(programArguments).As<IProgramArguments>().ExternallyOwned();
			builder.RegisterInstance(this).As<IDisposeOnAppExit>().ExternallyOwned();
			container = builder.Build();
		}

		public App CreateApp() => container.Resolve<App>();

		public IAppRemovalContext CreateAppRemovalContext() => container.Resolve<IAppRemovalContext>();

		public void Dispose() => container.Dispose();
	}
}
