// Servers.BindServersGrid(container): clicking a column header of the grid in the container sorts its rows.
var Servers = {
    BindServersGrid: function (container) {
        container.find("table.grid th").css("cursor", "pointer").on("click", function () {
            var index = $(this).index(), body = $(this).closest("table").find("tbody");
            var rows = body.find("tr").get().sort(function (a, b) {
                return $(a).children().eq(index).text().localeCompare($(b).children().eq(index).text(), undefined, { numeric: true });
            });
            body.append(rows);
        });
    }
};
