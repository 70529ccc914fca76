using System;
using Microsoft.EntityFrameworkCore.Migrations;

namespace GarbeRa.Services.Migrations.AppDb
{
    /// <summary>
    /// Creates the project database: projects, tables with their schemas and computed values,
    /// colour marks, reference projects and the Nova rooms, messages, reactions and notes.
    /// AppDbContext.GetDBContext applies it with MigrateAsync when a project database is created.
    /// </summary>
    public partial class InitialCreate : Migration
    {
        /// <summary>
        /// Each table that a foreign key points to is created before the tables that refer to it:
        /// NovaRooms before NovaHistories and NovaMessageReactionEvents, Tables before Schemas, and
        /// Schemas before Computeds. New tables with keys should keep to this order.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Sqlite:Autoincrement gives the key SQLite's AUTOINCREMENT, so the ids of deleted
            // rows are never handed out again. name_table is plain text with no key to Tables, so
            // colour marks stay in place when the table they name is deleted.
            migrationBuilder.CreateTable(
                name: "ColorTables",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    created_at = table.Column<DateTime>(nullable: false),
                    updated_at = table.Column<DateTime>(nullable: false),
                    name_table = table.Column<string>(nullable: true),
                    column_name = table.Column<string>(nullable: true),
                    column_index = table.Column<int>(nullable: false),
                    color_hex = table.Column<string>(nullable: true),
                    real_index = table.Column<long>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ColorTables", x => x.Id);
                });

            // Unlike NovaHistories, chat_room_id here has no foreign key. A message may name a
            // room that does not exist, and it outlives the deletion of its room.
            migrationBuilder.CreateTable(
                name: "MessageCustoms",
                columns: table => new
                {
                    id = table.Column<int>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    created_at = table.Column<DateTime>(nullable: false),
                    updated_at = table.Column<DateTime>(nullable: false),
                    message_uuid = table.Column<string>(nullable: true),
                    chat_room_id = table.Column<string>(nullable: true),
                    user_id = table.Column<string>(nullable: true),
                    type = table.Column<string>(nullable: true),
                    content = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MessageCustoms", x => x.id);
                });

            // The key is the text chat_room_id with no generated value. The inserting code must
            // supply it, and a second room with the same id fails on the primary key.
            migrationBuilder.CreateTable(
                name: "NovaRooms",
                columns: table => new
                {
                    chat_room_id = table.Column<string>(nullable: false),
                    created_at = table.Column<DateTime>(nullable: false),
                    updated_at = table.Column<DateTime>(nullable: false),
                    name = table.Column<string>(nullable: true),
                    user_id = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_NovaRooms", x => x.chat_room_id);
                });

            // Each project folder has its own name column, and all of them may be null.
            migrationBuilder.CreateTable(
                name: "Projects",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    created_at = table.Column<DateTime>(nullable: false),
                    updated_at = table.Column<DateTime>(nullable: false),
                    Version = table.Column<string>(nullable: true),
                    Name = table.Column<string>(nullable: true),
                    Path = table.Column<string>(nullable: true),
                    script_dirname = table.Column<string>(nullable: true),
                    table_dirname = table.Column<string>(nullable: true),
                    export_dirname = table.Column<string>(nullable: true),
                    history_dirname = table.Column<string>(nullable: true),
                    source_dirname = table.Column<string>(nullable: true),
                    chart_dirname = table.Column<string>(nullable: true),
                    project_uuid = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Projects", x => x.Id);
                });

            migrationBuilder.CreateTable(
                name: "ReferenceProjects",
                columns: table => new
                {
                    id = table.Column<int>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    created_at = table.Column<DateTime>(nullable: false),
                    updated_at = table.Column<DateTime>(nullable: false),
                    project_name = table.Column<string>(nullable: true),
                    mivenor_path = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ReferenceProjects", x => x.id);
                });

            // The four display positions are nullable. Null means no frozen or first-displayed row
            // or column was saved, which is not the same as index 0.
            migrationBuilder.CreateTable(
                name: "Tables",
                columns: table => new
                {
                    id = table.Column<int>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    created_at = table.Column<DateTime>(nullable: false),
                    updated_at = table.Column<DateTime>(nullable: false),
                    name = table.Column<string>(nullable: true),
                    file_full_path = table.Column<string>(nullable: true),
                    KeepTitle = table.Column<bool>(nullable: false),
                    freeze_column_index = table.Column<int>(nullable: true),
                    freeze_row_index = table.Column<int>(nullable: true),
                    first_displayed_column_index = table.Column<int>(nullable: true),
                    first_displayed_row_index = table.Column<int>(nullable: true),
                    version_app = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Tables", x => x.id);
                });

            migrationBuilder.CreateTable(
                name: "NovaHistories",
                columns: table => new
                {
                    id = table.Column<int>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    created_at = table.Column<DateTime>(nullable: false),
                    updated_at = table.Column<DateTime>(nullable: false),
                    message_uuid = table.Column<string>(nullable: true),
                    model_name = table.Column<string>(nullable: true),
                    id_user = table.Column<string>(nullable: true),
                    chat_room_id = table.Column<string>(nullable: true),
                    content_text = table.Column<string>(nullable: true),
                    role = table.Column<string>(nullable: true),
                    payload_json = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_NovaHistories", x => x.id);
                    // With Restrict, a room cannot be deleted while any history row still points
                    // at it, so its histories have to be removed first. chat_room_id is nullable,
                    // so a history row without a room is allowed.
                    table.ForeignKey(
                        name: "FK_NovaHistories_NovaRooms_chat_room_id",
                        column: x => x.chat_room_id,
                        principalTable: "NovaRooms",
                        principalColumn: "chat_room_id",
                        onDelete: ReferentialAction.Restrict);
                });

            migrationBuilder.CreateTable(
                name: "NovaMessageReactionEvents",
                columns: table => new
                {
                    id = table.Column<int>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    created_at = table.Column<DateTime>(nullable: false),
                    updated_at = table.Column<DateTime>(nullable: false),
                    message_uuid = table.Column<string>(nullable: true),
                    chat_room_id = table.Column<string>(nullable: true),
                    user_id = table.Column<string>(nullable: true),
                    reaction = table.Column<string>(nullable: true),
                    reason_code = table.Column<string>(nullable: true),
                    comment = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_NovaMessageReactionEvents", x => x.id);
                    // Reaction rows follow the same rule as the histories: while they point at a
                    // room, that room cannot be deleted.
                    table.ForeignKey(
                        name: "FK_NovaMessageReactionEvents_NovaRooms_chat_room_id",
                        column: x => x.chat_room_id,
                        principalTable: "NovaRooms",
                        principalColumn: "chat_room_id",
                        onDelete: ReferentialAction.Restrict);
                });

            migrationBuilder.CreateTable(
                name: "Schemas",
                columns: table => new
                {
                    id = table.Column<int>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    created_at = table.Column<DateTime>(nullable: false),
                    updated_at = table.Column<DateTime>(nullable: false),
                    script_name = table.Column<string>(nullable: true),
                    sql_name = table.Column<string>(nullable: true),
                    type = table.Column<string>(nullable: true),
                    type_origin = table.Column<string>(nullable: true),
                    category = table.Column<string>(nullable: true),
                    display_name = table.Column<string>(nullable: true),
                    decimal_point_digits = table.Column<int>(nullable: true),
                    display_format = table.Column<string>(nullable: true),
                    display_format_origin = table.Column<string>(nullable: true),
                    if_stmt = table.Column<string>(nullable: true),
                    default_value = table.Column<string>(nullable: true),
                    default_value_type = table.Column<int>(nullable: true),
                    index = table.Column<int>(nullable: false),
                    table_id = table.Column<int>(nullable: false),
                    is_computed = table.Column<bool>(nullable: false),
                    width_field = table.Column<int>(nullable: false),
                    invisible = table.Column<bool>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Schemas", x => x.id);
                    // With Cascade, deleting a row of Tables deletes its schemas, and through the
                    // key on Computeds, their computed values as well.
                    table.ForeignKey(
                        name: "FK_Schemas_Tables_table_id",
                        column: x => x.table_id,
                        principalTable: "Tables",
                        principalColumn: "id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "Computeds",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    created_at = table.Column<DateTime>(nullable: false),
                    updated_at = table.Column<DateTime>(nullable: false),
                    schema_id = table.Column<int>(nullable: false),
                    condition = table.Column<string>(nullable: true),
                    value = table.Column<string>(nullable: true),
                    value_type = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Computeds", x => x.Id);
                    // Deleting a schema removes all of its computed conditions and values with it.
                    table.ForeignKey(
                        name: "FK_Computeds_Schemas_schema_id",
                        column: x => x.schema_id,
                        principalTable: "Schemas",
                        principalColumn: "id",
                        onDelete: ReferentialAction.Cascade);
                });

            // SQLite does not index foreign key columns by itself. These indexes serve lookups by
            // parent and the key checks that run when a parent row is deleted.
            migrationBuilder.CreateIndex(
                name: "IX_Computeds_schema_id",
                table: "Computeds",
                column: "schema_id");

            migrationBuilder.CreateIndex(
                name: "IX_NovaHistories_chat_room_id",
                table: "NovaHistories",
                column: "chat_room_id");

            migrationBuilder.CreateIndex(
                name: "IX_NovaMessageReactionEvents_chat_room_id",
                table: "NovaMessageReactionEvents",
                column: "chat_room_id");

            migrationBuilder.CreateIndex(
                name: "IX_Schemas_table_id",
                table: "Schemas",
                column: "table_id");
        }

        /// <summary>
        /// Each referencing table is dropped before the table it references: Computeds before
        /// Schemas, the two Nova event tables before NovaRooms, and Schemas before Tables. In
        /// SQLite, dropping a table first deletes its rows, so a referenced table dropped early
        /// would trip the Restrict keys on rows still pointing at it.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "ColorTables");

            migrationBuilder.DropTable(
                name: "Computeds");

            migrationBuilder.DropTable(
                name: "MessageCustoms");

            migrationBuilder.DropTable(
                name: "NovaHistories");

            migrationBuilder.DropTable(
                name: "NovaMessageReactionEvents");

            migrationBuilder.DropTable(
                name: "Projects");

            migrationBuilder.DropTable(
                name: "ReferenceProjects");

            migrationBuilder.DropTable(
                name: "Schemas");

            migrationBuilder.DropTable(
                name: "NovaRooms");

            migrationBuilder.DropTable(
                name: "Tables");
        }
    }
}
