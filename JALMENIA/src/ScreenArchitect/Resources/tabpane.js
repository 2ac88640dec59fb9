// Turns every div.tab-pane into a tab strip: the h2.tab header of each child div.tab-page moves
// into a new div.tab-row at the top of the pane, and clicking a header shows its page only.
function setupAllTabs() {
	var divs = document.getElementsByTagName("div");
	var panes = [];
	for (var i = 0; i < divs.length; i++) {
		if (hasTabClass(divs[i], "tab-pane")) {
			panes.push(divs[i]);
		}
	}
	for (var j = 0; j < panes.length; j++) {
		setupTabPane(panes[j]);
	}
}

function hasTabClass(element, name) {
	return (" " + element.className + " ").indexOf(" " + name + " ") >= 0;
}

function setupTabPane(pane) {
	var row = document.createElement("div");
	row.className = "tab-row";
	var pages = [];
	var tabs = [];
	for (var page = pane.firstChild; page; page = page.nextSibling) {
		if (page.nodeType == 1 && hasTabClass(page, "tab-page")) {
			for (var header = page.firstChild; header; header = header.nextSibling) {
				if (header.nodeType == 1 && hasTabClass(header, "tab")) {
					pages.push(page);
					tabs.push(header);
					break;
				}
			}
		}
	}
	for (var i = 0; i < tabs.length; i++) {
		row.appendChild(tabs[i]);
		tabs[i].onclick = selectTabHandler(pages, tabs, i);
		tabs[i].onmouseover = function () { this.className += " hover"; };
		tabs[i].onmouseout = function () { this.className = this.className.replace(" hover", ""); };
	}
	pane.insertBefore(row, pane.firstChild);
	selectTab(pages, tabs, 0);
}

function selectTabHandler(pages, tabs, index) {
	return function () { selectTab(pages, tabs, index); };
}

function selectTab(pages, tabs, index) {
	for (var i = 0; i < pages.length; i++) {
		pages[i].style.display = i == index ? "block" : "none";
		tabs[i].className = i == index ? "tab selected" : "tab";
	}
}
