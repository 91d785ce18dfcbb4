// Loads the export's config.json and model.json and lists the model tree and the locations.
function item(text, href) {
  var li = document.createElement('li');
  if (href) {
    var a = document.createElement('a');
    a.href = href;
    a.textContent = text;
    li.appendChild(a);
  } else {
    li.textContent = text;
  }
  return li;
}

function showChildren(list, children) {
  children.forEach(function (child) {
    var li = item(child.Name + (child.IsVisible ? '' : ' (unsichtbar)'), child.FileName);
    var attributes = Object.keys(child.Attributes || {});
    if (attributes.length > 0)
      li.title = attributes.map(function (k) { return k + ': ' + child.Attributes[k]; }).join('\n');
    if (child.Children.length > 0) {
      var ul = document.createElement('ul');
      showChildren(ul, child.Children);
      li.appendChild(ul);
    }
    list.appendChild(li);
  });
}

Promise.all([
  fetch('config.json').then(function (r) { return r.json(); }),
  fetch('model.json').then(function (r) { return r.json(); })
]).then(function (loaded) {
  var config = loaded[0], model = loaded[1];
  if (config.usecase) document.getElementById('title').textContent = config.usecase;
  document.documentElement.lang = config.language;
  var camera = config.camera;
  document.getElementById('camera').textContent = camera.autoPosition
    ? 'automatisch' : camera.position.join(', ') + ' \u2192 ' + camera.target.join(', ');
  showChildren(document.getElementById('model'), model.Children);
  var locations = document.getElementById('locations');
  config.locations.filter(function (l) { return l.active; }).forEach(function (l) {
    locations.appendChild(item(l.name + ': ' + l.position.join(', ') + ' \u2192 ' + l.target.join(', ')));
  });
});
