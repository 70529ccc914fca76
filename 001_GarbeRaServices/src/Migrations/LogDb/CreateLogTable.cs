using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;
using GarbeRa.Services.Database;

#nullable disable

namespace GarbeRa.Services.Migrations.LogDb
{
    /// <summary>
    /// Creates the Logs table of a new log database, in the shape it had before
    /// AddExecutorTypeToLog added executor_type (that migration runs next and adds it).
    /// </summary>
    [DbContext(typeof(LogDbContext))]
    [Migration("20260101000000_CreateLogTable")]
    public class CreateLogTable : Migration
    {
        /// <summary>
        /// Each column names its SQLite type explicitly. DateTime values are stored in TEXT, and
        /// bool values in INTEGER as 0 or 1.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // SQLite does not know jsonb as a type, and its affinity rules give this declared name
            // NUMERIC affinity. A value such as "42" is therefore stored as the integer 42, while
            // JSON objects and arrays stay text.
            migrationBuilder.CreateTable(
                name: "Logs",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    created_at = table.Column<DateTime>(type: "TEXT", nullable: false),
                    updated_at = table.Column<DateTime>(type: "TEXT", nullable: false),
                    status = table.Column<bool>(type: "INTEGER", nullable: false),
                    body = table.Column<string>(type: "TEXT", nullable: true),
                    status_detail = table.Column<string>(type: "TEXT", nullable: true),
                    status_param = table.Column<string>(type: "TEXT", nullable: true),
                    source_table = table.Column<string>(type: "TEXT", nullable: true),
                    out_table = table.Column<string>(type: "TEXT", nullable: true),
                    filter_condition = table.Column<string>(type: "TEXT", nullable: true),
                    importfile_source = table.Column<string>(type: "TEXT", nullable: true),
                    record_num = table.Column<string>(type: "TEXT", nullable: true),
                    app_start_time = table.Column<string>(type: "TEXT", nullable: true),
                    command = table.Column<string>(type: "TEXT", nullable: true),
                    model_data = table.Column<string>(type: "jsonb", nullable: true),
                    command_options = table.Column<string>(type: "jsonb", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Logs", x => x.Id);
                });
        }

        /// <summary>
        /// Down drops the whole table, and every log row goes with it.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "Logs");
        }

        /// <summary>
        /// The Logs shape after this migration: the snapshot's columns without executor_type.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // EF reads this model as the state after this migration. It has to agree with the
            // columns created in Up, name for name and type for type.
            modelBuilder
                .HasAnnotation("ProductVersion", "3.1.32");

            modelBuilder.Entity("GarbeRa.Services.Database.Models.Log", b =>
                {
                    // No column name is set, so Id maps to the column Id, which matches Up.
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("AppStartTime")
                        .HasColumnType("TEXT")
                        .HasColumnName("app_start_time");

                    b.Property<string>("Body")
                        .HasColumnType("TEXT")
                        .HasColumnName("body");

                    b.Property<string>("Command")
                        .HasColumnType("TEXT")
                        .HasColumnName("command");

                    b.Property<string>("CommandOptions")
                        .HasColumnType("jsonb")
                        .HasColumnName("command_options");

                    b.Property<DateTime>("CreatedAt")
                        .HasColumnType("TEXT")
                        .HasColumnName("created_at");

                    b.Property<string>("FilterCondition")
                        .HasColumnType("TEXT")
                        .HasColumnName("filter_condition");

                    b.Property<string>("ImportFileSource")
                        .HasColumnType("TEXT")
                        .HasColumnName("importfile_source");

                    b.Property<string>("ModelData")
                        .HasColumnType("jsonb")
                        .HasColumnName("model_data");

                    b.Property<string>("OutTable")
                        .HasColumnType("TEXT")
                        .HasColumnName("out_table");

                    b.Property<string>("RecordNum")
                        .HasColumnType("TEXT")
                        .HasColumnName("record_num");

                    b.Property<string>("SourceTable")
                        .HasColumnType("TEXT")
                        .HasColumnName("source_table");

                    b.Property<bool>("Status")
                        .HasColumnType("INTEGER")
                        .HasColumnName("status");

                    b.Property<string>("StatusDetail")
                        .HasColumnType("TEXT")
                        .HasColumnName("status_detail");

                    b.Property<string>("StatusParam")
                        .HasColumnType("TEXT")
                        .HasColumnName("status_param");

                    // The property is named UpdateAt and must equal the Log entity's property name
                    // exactly. Only the column is named updated_at.
                    b.Property<DateTime>("UpdateAt")
                        .HasColumnType("TEXT")
                        .HasColumnName("updated_at");

                    b.HasKey("Id");

                    b.ToTable("Logs");
                });
#pragma warning restore 612, 618
        }
    }
}
