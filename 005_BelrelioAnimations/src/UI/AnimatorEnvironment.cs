/*
 * Builds the dependency container for the designer when the environment is constructed, then
 * exposes the resulting DesignerModel as MainModel. Create registers platform services such as
 * dialogs, keyboard state, clipboard, file system and Skia rendering. It also feeds a fixed set of
 * assemblies to both the container and the serialization service. Features, constants and the
 * gallery service come from virtual hooks that subclasses can override. Because the constructor
 * calls Create, these overrides run before any derived constructor body, so they cannot rely on
 * fields that the derived constructor sets.
 */
using System;
using System.Collections.Generic;
using Belrelio;
using Belrelio.Animations;
using Belrelio.Drawing;
using Belrelio.Drawing.UI;
using Belrelio.SaaS;
using Belrelio.SaaS.Xaml;
using System.Reflection;
using System.Windows;
using System.Windows.Resources;
using Belrelio.Drawing.Skia;

namespace Belrelio.Animations.UI
{
    public class AnimatorEnvironment
    {
        /// <summary>
        /// Each assembly is found through one type it contains, and Create passes every entry to
        /// both c.Register and ss.Register.
        /// </summary>
        static Assembly[] asms = new Assembly[]
        {
            typeof(Belrelio.Automated).GetTypeInfo().Assembly,
            typeof(IDrawingElement).GetTypeInfo().Assembly,
            typeof(IDesignTimeBehaviour).GetTypeInfo().Assembly,
            typeof(Belrelio.Animations.Element).GetTypeInfo().Assembly,
            typeof(SelectToolCore).GetTypeInfo().Assembly,
            typeof(DocumentModelState).GetTypeInfo().Assembly,
            typeof(DocumentModel).GetTypeInfo().Assembly,
        };

        public AnimatorEnvironment()
        {
            Create();
        }

        public DesignerModel MainModel { get; private set; }

        /// <summary>
        /// The order matters: features and constants are registered before DesignerModel receives
        /// the container, and services that take MainModel can only be built after it exists.
        /// </summary>
        void Create()
        {
             var c = new Container();

            c.RegisterInstance<IMessageDialog>(new XamlMessageDialog());
            c.RegisterInstance<IKeyboardStateProvider>(new XamlKeyboardStateProvider());
            // RegisterInstance returns the instance it registers, and that instance is kept in ss
            // so the assembly loop and the native file-open filter can use the same serialization
            // service.
            var ss = c.RegisterInstance<SerializationService>(new SerializationService("Animator", "1.0", "1.0,Desktop"));
            c.RegisterInstance<IClipboardProvider>(new XamlClipboardProvider());
            c.RegisterInstance<IGalleryService>(CreateGalleryService());
            c.RegisterInstance<IUserService>(new UserService("Belrelio Animator for Windows", "Belrelio Animator for Windows", "Animator"));
            c.RegisterInstance<UserModel>(new UserModel(c));

             // Every assembly goes to both registries, so a type in any of them can be resolved
             // from the container and handled by the serialization service.
             foreach(var a in asms)
            {
                c.Register(a);
                ss.Register(a);
            }

             var fs = new FeaturesService();
             InitFeatures(fs);

             c.RegisterInstance<IFeaturesService>(fs);

            var ac = new ApplicationConstants();
            InitConstants(ac);

            c.RegisterInstance<IApplicationConstants>(ac);
            // By this point c already holds features and constants, along with every service
            // registered above.
            MainModel = new DesignerModel(c);

            c.RegisterInstance<IDesignerUIService>(new DesignerUIService(c, MainModel));
            c.RegisterInstance<ILicenseProvider>(new LicenseProvider(c));
            c.RegisterInstance<ISmartTagExecutor>(new ContextMenuSmartTagsExecutor(MainModel));
            c.RegisterInstance<IHyperlinkExecutor>(new HyperlinkExecutor());
            c.RegisterInstance<IFileSystemProvider>(new XamlFileSystemProvider("Animator", "/Belrelio.Animations.Design.Xaml;component/Gallery/{0}.apha", "apha"));
            c.RegisterInstance<IAnalyticsService>(new AnalyticsService());
            c.RegisterInstance<IImageRenderer>(new SkiaImageRenderer());
            c.RegisterInstance<IList<IFileOpenFilter<Document>>>(new List<IFileOpenFilter<Document>>()
            {
                new NativeFileOpenFilter(ss)
            });

            var dr = new SkiaDrawingContext(1);
            c.RegisterInstance<IDrawingProcessor>(dr);
            // The model is added to the container only after the services that depend on it have
            // been registered.
            c.RegisterInstance<DesignerModel>(MainModel);

            // Loads an icon font from another assembly's resources and registers it in CustomFonts
            // under the key "#Symbols".
            var si = System.Windows.Application.GetResourceStream(new Uri("pack://application:,,,/Belrelio.Core.Xaml;component/Resources/grapholiteicons.ttf", UriKind.Absolute));
            CustomFonts.Fonts.Add("#Symbols", SkiaSharp.SKTypeface.FromStream(si.Stream));
        }

       

        static ITextMeasure CreateTextMeasure()
        {
            return new XamlFontAnalyzerProvider();
        }

        /// <summary>
        /// Empty by default; override it to configure the FeaturesService before it is registered
        /// as IFeaturesService.
        /// </summary>
        protected virtual void InitFeatures(FeaturesService features){}
        /// <summary>
        /// Fills string-keyed constants with strings, flags, a bitmap size limit and a license
        /// array, before they are registered as IApplicationConstants. An override that skips the
        /// base call loses all of these.
        /// </summary>
        protected virtual void InitConstants(ApplicationConstants constants)
        {
            constants["ApplicationName"] = "Belrelio";
            constants["ApplicationFullName"] = "Belrelio Animator";
            constants["WebSiteName"] = "studio.example";
            constants["WebSiteUrl"] = "http://studio.example";
            constants["WebSupportName"] = "studio.example/contact";
            constants["WebSupportUrl"] = "http://studio.example/contact";
            constants["PrivacyUrl"] = "http://studio.example/privacy";
            constants["Copyright"] = "© 2018 Belrelio";
            constants["FileExtensionName"] = "Belrelio Animator Project";
            constants["FileExtension"] = "apha";
            constants["ReturnToSelect"] = true;
            constants["ShowPanelsAtStart"] = true;
            constants["CreateLiveTiles"] = true;
            constants["PhoneMode"] = false;
            constants["MaxBitmapSize"] = 4096;
            constants["DefaultSkin"] = "Blue";

            constants["Licenses"] = new string[] { "BelrelioAnimator.Desktop", "BelrelioAnimator.All" };
        }

        public static void UpdateLocalization(LocalizationService ls)
        {

        }

      
        /// <summary>
        /// Called during Create to supply the IGalleryService; override it to provide a different
        /// gallery.
        /// </summary>
        protected virtual IGalleryService CreateGalleryService()
        {
            return new GalleryService();
        }
        
          
    }
}
