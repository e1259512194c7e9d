// Client side of the AjaxLookup and AjaxLookupOnce controls: each text box gets a suggestion div
// of its own, drawn with the Style that its control wrote.
var queryElement;
var cachedItems = [];

function InitializeTextboxEvent(id, Style) {
  var box = document.getElementById(id);
  var div = document.createElement('div');
  div.style.position = 'absolute';
  div.style.display = 'none';
  div.style.backgroundColor = Style['DIV_BG_COLOR'];
  div.style.fontFamily = Style['DIV_FONT'];
  div.style.padding = Style['DIV_PADDING'];
  div.style.border = Style['DIV_BORDER'];
  box.parentNode.insertBefore(div, box.nextSibling);
  box.lookupDiv = div;
  box.lookupStyle = Style;
}

function ShowItems(box, items) {
  var div = box.lookupDiv;
  div.innerHTML = '';
  div.style.left = box.offsetLeft + 'px';
  div.style.top = (box.offsetTop + box.offsetHeight) + 'px';
  items.forEach(function(item) {
    var line = document.createElement('div');
    line.textContent = item;
    line.onmouseover = function() { line.style.backgroundColor = box.lookupStyle['DIV_HIGHLIGHT_COLOR']; };
    line.onmouseout = function() { line.style.backgroundColor = ''; };
    line.onclick = function() { box.value = item; div.style.display = 'none'; };
    div.appendChild(line);
  });
  div.style.display = items.length ? 'block' : 'none';
}

// The callback of AjaxLookup: the items go to the box last typed in.
function output(items) {
  ShowItems(queryElement, items);
}

function CacheArray(items) {
  cachedItems = items;
}

// Compared without regard to case, as GetSearchItems does; an empty box shows nothing.
function CheckAndShowArray(box) {
  var text = box.value.toLowerCase();
  ShowItems(box, text == '' ? [] : cachedItems.filter(function(item) { return item.toLowerCase().indexOf(text) == 0; }));
}
