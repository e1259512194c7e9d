// Browser tests of the site, served for the run by the README's start script on a free port.
const { test, before, after } = require('node:test');
const assert = require('node:assert');
const { spawn } = require('node:child_process');
const net = require('node:net');
const { chromium } = require('playwright-core');

let server, browser, base;

before(async () => {
  const port = await new Promise(resolve => {
    const probe = net.createServer().listen(0, '127.0.0.1', () => {
      const port = probe.address().port;
      probe.close(() => resolve(port));
    });
  });
  base = `http://127.0.0.1:${port}`;
  server = spawn('bash', [`${__dirname}/../AjaxExample/serve`, port], { detached: true, stdio: ['ignore', 'ignore', 'inherit'] });
  // The build and the first compile of the page take a while.
  for (let tries = 0; !(await fetch(`${base}/Index.aspx`).then(r => r.ok, () => false)); tries++) {
    assert.ok(tries < 300, 'the site did not answer within 300 s');
    await new Promise(resolve => setTimeout(resolve, 1000));
  }
  browser = await chromium.launch({
    executablePath: '/usr/bin/chromium',
    args: ['--no-sandbox', '--disable-gpu', '--no-first-run', '--disable-background-networking', '--disable-component-update', '--disable-sync'],
  });
});

after(async () => {
  if (browser) await browser.close();
  process.kill(-server.pid);
});

// Opens the page and records the Ajax calls that it makes.
async function open() {
  const page = await browser.newPage();
  page.calls = [];
  page.on('request', request => {
    const method = new URL(request.url()).searchParams.get('AjaxMethod');
    if (method) page.calls.push(method);
  });
  const records = page.waitForResponse(response => response.url().includes('AjaxMethod=GetRecords'));
  await page.goto(`${base}/Index.aspx`);
  await records;
  return page;
}

// Waits until the element with the id shows the text, its lines joined by newlines; for a lookup
// box, its suggestion div, whose text is null while it is hidden.
const shows = (page, id, text) => page.waitForFunction(([id, text]) => {
  let element = document.getElementById(id);
  if (element.tagName == 'INPUT') element = element.nextSibling;
  return (element.style.display == 'none' ? null : element.innerText) == text;
}, [id, text], { timeout: 10000 });

async function clear(page, id) {
  await page.locator(`#${id}`).press('Control+A');
  await page.locator(`#${id}`).press('Backspace');
}

test('the page writes its form with id, method and the bare page path only', async () => {
  for (const path of ['/Index.aspx', '/Index.aspx?x=1']) {
    const response = await fetch(base + path);
    assert.equal(response.status, 200);
    assert.match(await response.text(), /<form id="form1" method="post" action="\/Index.aspx">/);
  }
  // Path info after the page name stays in the action, encoded as an attribute value.
  const response = await fetch(`${base}/Index.aspx/a"b`);
  assert.match(await response.text(), /<form id="form1" method="post" action="\/Index.aspx\/a&quot;b">/);
});

test('the search box shows the matches of its text, without regard to case', async () => {
  const page = await open();
  assert.equal(await page.getAttribute('#search', 'autocomplete'), 'off');
  await page.locator('#search').pressSequentially('te');
  await shows(page, 'matches', 'Ted\nTeddy');
  await clear(page, 'search');
  await shows(page, 'matches', '');
  await page.locator('#search').pressSequentially('MA');
  await shows(page, 'matches', 'Mark');
  await page.close();
});

test('AjaxLookup shows the matches in its own styled div, and a click fills the box', async () => {
  const page = await open();
  await page.locator('#AjaxLookup1').pressSequentially('a');
  await shows(page, 'AjaxLookup1', 'Alfred');
  assert.equal(await page.evaluate(() => getComputedStyle(AjaxLookup1.nextSibling).backgroundColor), 'rgb(255, 255, 221)');
  await page.locator('#search2').pressSequentially('t');
  await shows(page, 'search2', 'Ted\nTeddy');
  await page.getByText('Teddy', { exact: true }).click();
  assert.equal(await page.inputValue('#search2'), 'Teddy');
  await shows(page, 'search2', null);
  await clear(page, 'AjaxLookup1');
  await shows(page, 'AjaxLookup1', null);
  await page.close();
});

test('AjaxLookupOnce filters the list of its one start-up call', async () => {
  const page = await open();
  await page.locator('#AjaxLookupOnce2').pressSequentially('TE');
  await shows(page, 'AjaxLookupOnce2', 'Ted\nTeddy');
  await page.locator('#AjaxLookupOnce2').pressSequentially('DD');
  await shows(page, 'AjaxLookupOnce2', 'Teddy');
  await clear(page, 'AjaxLookupOnce2');
  await shows(page, 'AjaxLookupOnce2', null);
  assert.deepEqual(page.calls, ['GetRecords']);
  await page.close();
});
