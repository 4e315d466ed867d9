using System.IO;
using AutoMapper;
using LantaDex.IOC.BB.ViewModel.SqlConfig;

namespace LantaDex.IOC.BB.Model.SqlConfig
{
    /// <summary>
    /// Where the report queries are kept and who knows the project's reports; set by the host.
    /// </summary>
    public class SqlConfigOptions
    {
        private static readonly SqlConfigOptions instance = new SqlConfigOptions();
        private static IMapper mapper;

        /// <summary>The options in force.</summary>
        public static SqlConfigOptions Instance
        {
            get { return instance; }
        }

        /// <summary>Copies a reference row's edits into its reference.</summary>
        public static IMapper Mapper
        {
            get
            {
                if (mapper == null)
                {
                    MapperConfiguration configuration = new MapperConfiguration(cfg =>
                        cfg.CreateMap<RefReportRow, ReportSqlReference>()
                            .ForMember(d => d.SheetId, o => o.MapFrom(s => s.Sheet != null ? s.Sheet.Id : null))
                            .ForMember(d => d.RowIndex, o => o.MapFrom(s => s.RowIndex))
                            .ForMember(d => d.ColumnIndex, o => o.MapFrom(s => s.ColumnIndex))
                            .ForAllOtherMembers(o => o.Ignore()));
                    mapper = configuration.CreateMapper();
                }
                return mapper;
            }
        }

        /// <summary>The folder the queries file is kept in.</summary>
        public string SqlConfigSaveBasePath { get; set; }

        /// <summary>The file the queries are kept in.</summary>
        public string SqlConfigFilePath
        {
            get { return Path.Combine(SqlConfigSaveBasePath ?? string.Empty, "ReportSqlConfig.json"); }
        }

        /// <summary>Knows the project's reports and their sheets.</summary>
        public IReportInfoProvider ReportInfoProvider { get; set; }
    }
}
