/*
 * Tests Datalink's application management against a Handheld helper whose device paths resolve to
 * local files. It covers comparing installed and available app versions, deploying an app with its
 * prerequisites, and finding installer cabs in the Deploy folder beside the test program. It also
 * covers reading registration codes through JsRapiEx and copying system data settings to and from
 * the device. Each test sets up the device state by placing files with PutOnDevice or removing
 * them through OnDevice, and disposes its Handheld in a using block.
 */
using System;
using System.IO;
using System.Linq;
using Velviza.Activation;
using Velviza.FRS.Datalink.Base.Deploy;
using Velviza.FRS.Datalink.Base.JsRapiExtension;
using Velviza.FRS.Datalink.Base.JsRapiExtension.Exceptions;
using Velviza.FRS.Datalink.Base.Logic;
using Velviza.Frs.Database.Data;
using Xunit;

namespace Velviza.Tests.DatalinkBase
{
    /// <summary>
    /// The "ErrorLogger" collection keeps these tests from running in parallel with
    /// DatabaseJobTests, which also use SystemData and the error log.
    /// </summary>
    [Collection("ErrorLogger")]
    public class AppsManagerTests
    {
        /// <summary>
        /// This is the device folder holding one XML file per installed app, which
        /// HandheldInstallState reads.
        /// </summary>
        private const string InstalledApps = @"\Application Data\Velviza Systems\Installed Apps\";

        private static string ExeFolder
        {
            // The trailing '/' is removed so that appending "\\Deploy\\..." does not leave two
            // separators in a row.
            get { return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/'); }
        }

        /// <summary>As Datalink's AppsManager builds it: Deploy\JsRapiEx.dll beside the program.</summary>
        private static JsRapiEx CreateJsRapiEx(Handheld handheld)
        {
            return new JsRapiEx(handheld.Manager.Rapi, string.Format("{0}{1}", ExeFolder, "\\Deploy\\JsRapiEx.dll"), "\\Program Files\\JsRapiEx\\JsRapiEx.dll");
        }

        [Fact]
        public void InstalledAndAvailableVersionsAreCompared()
        {
            using (var handheld = new Handheld())
            {
                handheld.PutOnDevice(InstalledApps + "NoteTaking.xml",
                    "<InstalledApplication xmlns=\"urn:velviza:datalink:installedapplication\"><Name>Note Taking</Name><Version>0.9.0.0</Version></InstalledApplication>");
                var controller = new AppsManagerController(handheld.Manager);

                DeployableApplication available = controller.GetDeployableApplicationInfo("Note Taking");
                Assert.Equal("1.0.0.0", available.Version);
                Assert.Equal("0.9.0.0", controller.HandheldInstallState.GetAppVersion("Note Taking"));
                Assert.True(controller.HandheldInstallState.IsInstalledAppOlder("Note Taking", available.Version));
                Assert.False(controller.HandheldInstallState.IsAppInstalled("Field Layout"));
            }
        }

        [Fact]
        public void AnAppIsDeployedWithItsPrerequisites()
        {
            using (var handheld = new Handheld())
            {
                JsRapiEx jsRapiEx = CreateJsRapiEx(handheld);
                Assert.True(jsRapiEx.UnSecureDevice);
                var controller = new AppsManagerController(handheld.Manager);
                DeployableApplication application = controller.GetDeployableApplication("Field Layout");
                var deploy = new AppDeployController(application, jsRapiEx);
                // The asserted count covers more than the single app. After the run, all three
                // prerequisite checks below pass.
                Assert.Equal(5, deploy.InstallList.Count);

                string last = null;
                // The handler keeps only the latest progress text, which is the final status once
                // the install has finished.
                deploy.ProgressChanged += (s, e) => last = e.Text;
                // RunToCompletion receives a way to attach a ProgressChanged handler and the
                // action that starts the install. The assertions after it rely on the install
                // having ended.
                Handheld.RunToCompletion(h => deploy.ProgressChanged += h, deploy.StartInstall);
                // The install state is read again because the controller read it before the
                // install.
                controller.RefreshHandheldInstallState();

                Assert.StartsWith("Installation Complete.", last);
                Assert.Equal("1.0.0.0", controller.HandheldInstallState.GetAppVersion("Field Layout"));
                Assert.True(PrerequisiteManager.IsNetCFInstalled());
                Assert.True(PrerequisiteManager.IsSqlCeInstalled());
                Assert.True(PrerequisiteManager.IsSqlCeReplInstalled());
            }
        }

        [Fact]
        public void AFailedCabCopyEndsTheDeployWithAnError()
        {
            using (var handheld = new Handheld())
            {
                // A file placed where the device's Deploy folder should be makes the cab copy
                // fail.
                handheld.PutOnDevice(@"\Application Data\Velviza Systems\Deploy", "not a folder");
                var controller = new AppsManagerController(handheld.Manager);
                var deploy = new AppDeployController(controller.GetDeployableApplication("Field Layout"), CreateJsRapiEx(handheld));
                string last = null;
                deploy.ProgressChanged += (s, e) => last = e.Text;
                Handheld.RunToCompletion(h => deploy.ProgressChanged += h, deploy.StartInstall);
                Assert.StartsWith("Install Error:", last);
            }
        }

        [Fact]
        public void InstallerCabsAreFoundForCopying()
        {
            var finder = new DeployableApplicationFinder(Path.Combine(ExeFolder, "Deploy"));
            finder.FindDeployableApplications();

            // Names are sorted before comparing, so the order in which the files are found does
            // not matter.
            Assert.Equal(new[] { "Field Layout", "Note Taking" }, finder.DeployableApplications.Select(a => a.Name).OrderBy(n => n));
            // The cab path is passed as the failure message, so a failure names the missing cab.
            Assert.All(finder.DeployableApplications, a => Assert.True(File.Exists(a.Cab.FullCabPath), a.Cab.FullCabPath));
        }

        [Fact]
        public void RegistrationCodeComesFromTheHandheldAndAWrongCodeIsRefused()
        {
            using (var handheld = new Handheld())
            {
                var activation = new ActivationController(new FileUtilities(handheld.Manager));
                string frsMobile = activation.GetRegistrationCodeViaJsRapiEx(ProductActivation.ProductId.NoteTaking, CreateJsRapiEx(handheld));
                string fieldLayout = activation.GetRegistrationCodeViaJsRapiEx(ProductActivation.ProductId.FieldLayout, CreateJsRapiEx(handheld));

                // The code is the product prefix followed by three groups of four hex digits.
                Assert.Matches("^FMB0-[0-9A-F]{4}-[0-9A-F]{4}-[0-9A-F]{4}$", frsMobile);
                // A second read for the same product gives the same code.
                Assert.Equal(frsMobile, activation.GetRegistrationCodeViaJsRapiEx(ProductActivation.ProductId.NoteTaking, CreateJsRapiEx(handheld)));
                Assert.StartsWith("FLB0-", fieldLayout);
                // Substring(5) skips the five-character prefix, so this checks that the two
                // products differ in the body of the code.
                Assert.NotEqual(frsMobile.Substring(5), fieldLayout.Substring(5));
                Assert.False(activation.ValidateActivationCode("0000-0000-0000-0000", frsMobile));
            }
        }

        [Fact]
        public void WithoutJsRapiExOnTheHandheldTheDeviceIdIsRefused()
        {
            using (var handheld = new Handheld())
            {
                JsRapiEx jsRapiEx = CreateJsRapiEx(handheld);
                // The JsRapiEx object is built first and its DLL is removed from the device
                // afterwards, so the failure comes from GetDeviceId and not from the constructor.
                File.Delete(handheld.OnDevice(@"\Program Files\JsRapiEx\JsRapiEx.dll"));
                Assert.Throws<JsRapiExFileNotFoundException>(() => jsRapiEx.GetDeviceId(ProductActivation.FrsMobileSalt));
            }
        }

        [Fact]
        public void StoredCodesAreWrittenBackToTheHandheld()
        {
            using (var handheld = new Handheld())
            {
                handheld.PutOnDevice(InstalledApps + "NoteTaking.xml", "<InstalledApplication/>");
                // Disposing first means the values below are set on a new SystemData instance.
                SystemData.DisposeInstance();
                SystemData.Instance.NoteTakingRegistrationNumber = "FMB0-1234-5678-9ABC";
                SystemData.Instance.NoteTakingActivationCode = "0000-1111-2222-3333";
                SystemData.Instance.Save();
                var activation = new ActivationController(new FileUtilities(handheld.Manager));

                // The local settings, including the activation code, end up in systemdata.xml on
                // the device.
                Assert.True(activation.CopyToRemoteSystemDataFile());
                Assert.Contains("0000-1111-2222-3333", File.ReadAllText(handheld.OnDevice(@"\Application Data\Velviza Systems\FRS\systemdata.xml")));
                SystemData.DisposeInstance();
                // The singleton is dropped and the local file deleted, so the registration number
                // can only come back through the copy from the device.
                Assert.True(activation.DeleteLocalSystemDataFile());
                Assert.True(activation.CopyRemoteSystemDataFile());
                SystemData.Instance.Load(true);
                Assert.Equal("FMB0-1234-5678-9ABC", SystemData.Instance.NoteTakingRegistrationNumber);
                SystemData.DisposeInstance();
            }
        }
    }
}
