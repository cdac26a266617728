/*
 * Registers the app's wait spinner and four services with Autofac, each as a single instance, so
 * every resolution of an interface yields the same shared object for the container's lifetime.
 */
using Autofac;
using DORLALIA.Helpers.PleaseWait;
using DORLALIA.Services.Incident;
using DORLALIA.Services.Login;
using DORLALIA.Services.Person;
using DORLALIA.Services.ReportIn;

namespace DORLALIA
{
    public class AppModule : Autofac.Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<PleaseWaitSpinner>().As<IPleaseWaitSpinner>().SingleInstance();

            // Load must call this, or none of the four service interfaces can be resolved from the
            // container.
            RegisterServices(builder);
        }


        void RegisterServices(ContainerBuilder builder)
        {
            builder.RegisterType<ReportInService>().As<IReportInService>().SingleInstance();
            builder.RegisterType<IncidentService>().As<IIncidentService>().SingleInstance();
            builder.RegisterType<LoginService>().As<ILoginService>().SingleInstance();
            builder.RegisterType<PersonService>().As<IPersonService>().SingleInstance();
            
        }
    }
}
