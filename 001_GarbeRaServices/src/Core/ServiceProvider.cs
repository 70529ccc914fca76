/*
 * Keeps one process-wide registry that maps each service interface's full type name to that
 * service's singleton instance, and hands those instances out by interface type. Register() must
 * run before GetService: it adds every built-in pair first and only then wires dependencies, by
 * filling each service's non-public fields whose type is a registered service interface. The
 * generic Register<,> adds one more pair by reading the implementation's static Instance property
 * through reflection. Entries added through it are not wired, and nothing already wired is updated
 * to point at them.
 */
using System.Collections.Generic;
using GarbeRa.Services.Impl;

namespace GarbeRa.Services.Core
{
    public class ServiceProvider
    {
        /// <summary>
        /// Keys are namespace-qualified interface names from Type.FullName, and values are shared
        /// singletons. Dictionary.Add throws ArgumentException on a key that is already present, so
        /// calling Register() a second time fails at the first Add.
        /// </summary>
        private static readonly Dictionary<string, IBaseService> _services = new Dictionary<string, IBaseService>();
        
        /// <summary>
        /// Fills the registry and then injects dependencies. It needs an empty registry: a second
        /// call, or a Register&lt;,&gt; call made earlier for any of these interfaces, throws on
        /// the duplicate key.
        /// </summary>
        public static void Register()
        {
            // The key is the interface's full name, not the implementation's, so
            // GetService<IProjectService>() finds this entry. Each value is the class's static
            // Instance.
            _services.Add(typeof(IProjectService).FullName!, ProjectService.Instance);
            _services.Add(typeof(IAuthencationService).FullName!, AuthencationServices.Instance);
            _services.Add(typeof(ILogService).FullName!, LogService.Instance);
            _services.Add(typeof(IImportService).FullName!, ImportService.Instance);
            _services.Add(typeof(IImportTextFileService).FullName!, ImportTextFileService.Instance);
            _services.Add(typeof(IScriptService).FullName!, ScriptService.Instance);
            _services.Add(typeof(IImportExcelService).FullName!, ImportExcelService.Instance);
            _services.Add(typeof(IProjectDirectoryService).FullName!, ProjectDirectoryService.Instance);
            _services.Add(typeof(ITableService).FullName!, TableService.Instance);
            _services.Add(typeof(IOpenService).FullName!, OpenService.Instance);
            _services.Add(typeof(ISummaryService).FullName!, SummaryService.Instance);
            _services.Add(typeof(IComplementService).FullName!, ComplementService.Instance);
            _services.Add(typeof(ICrossTotalService).FullName!, CrossTotalService.Instance);
            _services.Add(typeof(IAppendService).FullName!, AppendService.Instance);
            _services.Add(typeof(IEventBusService).FullName!, EventBusService.Instance);
            _services.Add(typeof(IExtractService).FullName!, ExtractService.Instance);
            _services.Add(typeof(IJoinService).FullName!, JoinService.Instance);
            _services.Add(typeof(IExportService).FullName!, ExportService.Instance);
            _services.Add(typeof(IFolderExportService).FullName!, FolderExportService.Instance);
            _services.Add(typeof(ISortService).FullName!, SortService.Instance);
            _services.Add(typeof(IStopScriptService).FullName!, StopScriptService.Instance);
            _services.Add(typeof(IStatisticDataService).FullName!, StatisticDataService.Instance);
            _services.Add(typeof(ISampleSizeService).FullName!, SampleSizeService.Instance);
            _services.Add(typeof(ISampleService).FullName!, SampleService.Instance);
            _services.Add(typeof(ISampleEvaluationService).FullName!, SampleEvaluationService.Instance);
            _services.Add(typeof(IGroupSumService).FullName!, GroupSumService.Instance);
            _services.Add(typeof(IAWSServices).FullName!, AWSServices.Instance);
            _services.Add(typeof(IRankingService).FullName!, RankingService.Instance);
            _services.Add(typeof(ICompileService).FullName!, CompileService.Instance);
            _services.Add(typeof(IGapsService).FullName!, GapsService.Instance);
            _services.Add(typeof(IBenfordService).FullName!, BenfordService.Instance);
            _services.Add(typeof(ISequenceService).FullName!, SequenceService.Instance);
            _services.Add(typeof(IVerifyService).FullName!, VerifyService.Instance);
            _services.Add(typeof(IDocumentService).FullName!, DocumentService.Instance);
            _services.Add(typeof(IDuplicatesService).FullName!, DuplicatesService.Instance);
            _services.Add(typeof(IImportXmlService).FullName!, ImportXmlService.Instance);
            _services.Add(typeof(IFuzzydupService).FullName!, FuzzydupService.Instance);
            _services.Add(typeof(IHandleLogService).FullName!, HandleLogService.Instance);
            _services.Add(typeof(IGroupExtractService).FullName!, GroupExtractService.Instance);
            _services.Add(typeof(ITemplateImportService).FullName!, TemplateImportService.Instance);
            _services.Add(typeof(IExtractExcelInformationService).FullName!, ExtractExcelInformationService.Instance);
            _services.Add(typeof(IDeviationService).FullName!, DeviationService.Instance);
            _services.Add(typeof(IKeywordExtractService).FullName!, KeywordExtractService.Instance);
            _services.Add(typeof(IHistogramService).FullName!, HistogramService.Instance);
            _services.Add(typeof(IStratifyService).FullName!, StratifyService.Instance);
            _services.Add(typeof(ITextSplitService).FullName!, TextSplitService.Instance);
            _services.Add(typeof(IVStackService).FullName!, VStackService.Instance);
            _services.Add(typeof(IImportEmailService).FullName!, ImportEmailService.Instance);
            _services.Add(typeof(IChartService).FullName!, ChartService.Instance);
            _services.Add(typeof(IImportAdbService).FullName!, ImportAdbService.Instance);
            _services.Add(typeof(ITaskSchedulerService).FullName!, TaskSchedulerService.Instance);
            _services.Add(typeof(ISearchNavigationServices).FullName!, SearchNavigationServices.Instance);
            _services.Add(typeof(IGoogleDriveService).FullName!, GoogleDriveService.Instance);
            _services.Add(typeof(IOneDriveService).FullName!, OneDriveService.Instance);
            _services.Add(typeof(IBoxDriveService).FullName!, BoxDriveService.Instance);
            _services.Add(typeof(ITGDDriveService).FullName!, MIVENORDriveService.Instance);
            _services.Add(typeof(IScriptNovaService).FullName!, ScriptNovaService.Instance);
            _services.Add(typeof(IHardwareService).FullName!, HardwareService.Instance);

            // Injection waits until every Add above has run, so a service's field can point to a
            // service whose line comes later; the order of the Add lines doesn't matter.
            foreach (IBaseService service in _services.Values)
            {
                InjectService(service);
            }
        }
        
        /// <summary>
        /// Reads the public static Instance property and passes default as the target, which static
        /// properties ignore. If there is no such property, GetProperty returns null and the
        /// GetValue call throws NullReferenceException. If the instance isn't an IBaseService, the
        /// cast throws InvalidCastException. A key that is already used makes Add throw.
        /// </summary>
        public static void Register<ServiceType, ServiceImplementType>()
        {
            object instance = typeof(ServiceImplementType).GetProperty("Instance", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public)!
                .GetValue(default);
            _services.Add(typeof(ServiceType).FullName!, (IBaseService)instance);
        }

        /// <summary>
        /// Looks the entry up by typeof(T).FullName. A type that was never registered throws
        /// KeyNotFoundException, and an entry whose object isn't a T makes the cast throw
        /// InvalidCastException.
        /// </summary>
        public static T GetService<T>() where T : IBaseService
        {
            return (T)_services[typeof(T).FullName!];
        }

        /// <summary>
        /// Sets dependencies on one service through reflection. The scan covers non-public instance
        /// fields of the object's runtime type, so private fields declared only in a base class are
        /// not seen.
        /// </summary>
        private static void InjectService(IBaseService service)
        {
            System.Reflection.FieldInfo[] fields = service.GetType().GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            foreach (System.Reflection.FieldInfo field in fields)
            {
                // A field qualifies when its declared type implements an interface named
                // IBaseService. A field typed exactly as IBaseService is skipped, because
                // GetInterface does not report a type as its own interface.
                if (field.FieldType.GetInterface("IBaseService") != null)
                {
                    // The lookup uses the field type's full name, so a qualifying field typed by a
                    // concrete class or by an unregistered interface throws KeyNotFoundException.
                    // Any value the field already had is overwritten.
                    field.SetValue(service, _services[field.FieldType.FullName!]);
                }
            }
        }
    }
}
