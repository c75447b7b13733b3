// Plain SCORM 1.2 runtime wrapper. Every function is harmless when no LMS API is found.
var lmsAPI = null;
var lmsStarted = false;

function lmsSearchAPI(win) {
  var tries = 0;
  while (win && !win.API && win.parent && win.parent != win && tries < 10) {
    tries++;
    win = win.parent;
  }
  return (win && win.API) ? win.API : null;
}

function lmsGetAPI() {
  if (lmsAPI) return lmsAPI;
  try {
    lmsAPI = lmsSearchAPI(window);
    var w = window, tries = 0;
    while (!lmsAPI && w && w.opener && tries < 10) {
      tries++;
      w = w.opener;
      lmsAPI = lmsSearchAPI(w);
    }
  } catch (e) { lmsAPI = null; }
  return lmsAPI;
}

function lmsGetValue(name) {
  var api = lmsGetAPI();
  return api ? String(api.LMSGetValue(name)) : "";
}

function lmsSetValue(name, value) {
  var api = lmsGetAPI();
  return api ? String(api.LMSSetValue(name, String(value))) == "true" : false;
}

function lmsCommit() {
  var api = lmsGetAPI();
  return api ? String(api.LMSCommit("")) == "true" : false;
}

function lmsInitialize() {
  var api = lmsGetAPI();
  if (!api || lmsStarted) return false;
  lmsStarted = String(api.LMSInitialize("")) == "true";
  if (lmsStarted && lmsGetValue("cmi.core.lesson_status") == "not attempted") {
    lmsSetValue("cmi.core.lesson_status", "incomplete");
    lmsCommit();
  }
  return lmsStarted;
}

function lmsFinish() {
  var api = lmsGetAPI();
  if (!api || !lmsStarted) return false;
  lmsSetValue("cmi.core.lesson_status", "completed");
  lmsCommit();
  lmsStarted = false;
  return String(api.LMSFinish("")) == "true";
}
