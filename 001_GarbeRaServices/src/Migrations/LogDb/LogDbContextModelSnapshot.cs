/*
 * Holds the log database model that EF Core treats as current. When a new migration is scaffolded,
 * EF compares this model with the entity classes to find the changes. It describes a single
 * entity, Log, mapped to the Logs table with Id as its key, and it has to match the
 * BuildTargetModel of the latest log migration.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using GarbeRa.Services.Database;

#nullable disable

namespace GarbeRa.Services.Migrations.LogDb;

/// <summary>
/// Each context has one snapshot, and this attribute ties this one to LogDbContext.
/// </summary>
[DbContext(typeof(LogDbContext))]
class LogDbContextModelSnapshot : ModelSnapshot
{
    protected override void BuildModel(ModelBuilder modelBuilder)
    {
#pragma warning disable 612, 618
        modelBuilder
            .HasAnnotation("ProductVersion", "6.0.33");

        modelBuilder.Entity("GarbeRa.Services.Database.Models.Log", b =>
            {
                // Values are generated on add, so SQLite assigns the Id when a row is inserted,
                // and a new Log is saved with Id left at 0.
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

                // DateTime values are kept in a TEXT column, because SQLite has no separate date
                // type.
                b.Property<DateTime>("CreatedAt")
                    .HasColumnType("TEXT")
                    .HasColumnName("created_at");

                // Without IsRequired this column is nullable, which matches the AddColumn call in
                // the migration that introduced it.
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

                // The bool is stored in an INTEGER column as 0 or 1.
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
