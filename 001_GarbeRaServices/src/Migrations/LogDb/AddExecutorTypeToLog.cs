/*
 * Adds the nullable text column executor_type to the Logs table of the log database and removes it
 * again on rollback. Up first calls IsColumnExists, which opens its own SQLite connection to
 * LogDbContext.CurrentDatabasePath and reads the table's column list, so the add is skipped when
 * the column already exists. The check reads whichever file that path names at the moment Up runs.
 * BuildTargetModel records the Log entity as it stands once this step is applied.
 */
#pragma warning disable CS8765 // Nullability of type of parameter doesn't match overridden member (possibly because of nullability attributes).
using System;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;
using GarbeRa.Services.Database;
using GarbeRa.Services.Utils;

#nullable disable

namespace GarbeRa.Services.Migrations.LogDb
{
    /// <summary>
    /// The attribute binds this migration to LogDbContext, and EF orders the log migrations by the
    /// id string in the Migration attribute.
    /// </summary>
    [DbContext(typeof(LogDbContext))]
    [Migration("20260709041854_AddExecutorTypeToLog")]
    public class AddExecutorTypeToLog : Migration
    {
        /// <summary>
        /// A plain AddColumn would fail with a duplicate-column error on a database that already
        /// has executor_type, so the guard lets the migration run there as well. The column is
        /// nullable, so existing log rows need no value.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // 檢查欄位是否已存在
            if (!IsColumnExists("Logs", "executor_type"))
            {
                migrationBuilder.AddColumn<string>(
                    name: "executor_type",
                    table: "Logs",
                    type: "TEXT",
                    nullable: true);
            }
        }

        /// <summary>
        /// The drop is not guarded, so rollback expects executor_type to exist.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "executor_type",
                table: "Logs");
        }

        private bool IsColumnExists(string tableName, string columnName)
        {
            bool exists = false;
            using (var connection = new SqliteConnection("Data Source=" + LogDbContext.CurrentDatabasePath))
            {
                connection.Open();
                // The table name is wrapped in double quotes, and any embedded quote is doubled so
                // it cannot end the identifier early: Logs becomes "Logs", and a"b becomes "a""b".
                // A null name becomes "".
                string quotedTableName = "\"" + (tableName ?? string.Empty).Replace("\"", "\"\"") + "\"";
                using (var reader = new SqliteCommand($"PRAGMA table_info({quotedTableName})", connection).ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // The comparison is exact and case-sensitive, so a column stored as
                        // Executor_Type would not count as a match.
                        if (reader["name"].ToString() == columnName)
                        {
                            exists = true;
                            break;
                        }
                    }
                }
                connection.Close();
            }
            return exists;
        }

        /// <summary>
        /// EF compares this model with the snapshot to see what the migration changes, so it must
        /// list the same Log properties as the snapshot.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder
                .HasAnnotation("ProductVersion", "6.0.33");

            modelBuilder.Entity("GarbeRa.Services.Database.Models.Log", b =>
                {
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

                    b.Property<string>("ExecutorType")
                        .HasColumnType("TEXT")
                        .HasColumnName("executor_type");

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
#pragma warning restore CS8765 // Nullability of type of parameter doesn't match overridden member (possibly because of nullability attributes).
